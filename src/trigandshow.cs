/*
 * Holds the board buttons, the same Images Tranformation holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class trigandshow : MonoBehaviour
{
    public Image boardin;
    public Image boardout;
}
