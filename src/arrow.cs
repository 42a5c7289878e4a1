using UnityEngine;

/// <summary>
/// The arrow above a car, pointing the driver at its target.
/// </summary>
public class arrow : MonoBehaviour
{
    public Transform target;
}
