using UnityEngine;

/// <summary>
/// Knows the player's forms: the dog that walks and the water board, each with its joystick.
/// </summary>
public class dogsactive : MonoBehaviour
{
    public GameObject[] models;
    public GameObject germanshepherds;
    public GameObject spider;
    public GameObject joysticks;
    public GameObject spider_joystick;
    public GameObject cfpp;
    public GameObject walkerCamera;

    public GameObject getActivePlayer()
    {
        return spider.activeSelf ? spider : germanshepherds;
    }

    public GameObject getActiveJoystick()
    {
        return spider.activeSelf ? spider_joystick : joysticks;
    }

    public GameObject getActiveCamera()
    {
        return walkerCamera;
    }
}
