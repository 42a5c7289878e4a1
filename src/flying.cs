/*
 * Holds the touch controls and the fly in and out buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class flying : MonoBehaviour
{
    public GameObject playercfpp;
    public Image btn_flyin;
    public Image btn_flyout;
}
