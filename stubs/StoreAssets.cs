// Stand-ins for the store assets the scripts use (car controller, follow camera, touch controls,
// minimap): only the members the scripts call. They hold the values the scripts set; nothing drives,
// films or draws.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public float distance, height, Angle;
}

public class TouchController : MonoBehaviour
{
    public TouchZone[] touchZones;
}

public class TouchZone : MonoBehaviour
{
    public bool shown;
    public void Show(bool show) => shown = show;
}

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
}

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}
