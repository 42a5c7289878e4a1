/*
 * Switches the player between walking and driving a vehicle, a board-ridden quest vehicle, a bike
 * or a prebuilt coloured car, and back again. Trigger code first calls one of the show methods to
 * store the vehicle and show a button. The button then calls sitInVehicle, sitIn or
 * setin_its_vehicle, and later getOutOfVehicle, sitout, getOutOfVehicle_its or bikeout. These swap
 * which player, joystick, camera and canvases are active, through the dogsactive, flying and
 * QuestManager components on this same object. The vehicle, arrow, dynamic_car, dynamic_bike and
 * dummy_obj fields carry state from entry to exit, and the driving flag records the current mode.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;


public class Tranformation : MonoBehaviour
{
    public GameObject btn_laser;
    public Canvas bike_canvas;
    public GameObject dummy_obj;
    public GameObject bike_prefeb;
    public GameObject bike_dummy;
    public Camera bike_cam;
    public GameObject in_colliders;
    public GameObject out_colliders;
    public Image board_in;
    public Image board_out;


    public Image bike_in_btn;
    public Image bike_out_btn;
    public GameObject board;
    public bool board_status;
    public Image Fly;
    public Image Walk;
    public Image Drive;
    public Image Drive_its;
    public Image WalkFromDrive;
    public Image WalkFromDrive_its;
    public Canvas flyingCtrlCanvas;
    public GameObject yellowpref;
    public GameObject whitepref;
    public GameObject redpref;

    [Space]
    public GameObject yellow_car;
    [Space]
    public GameObject white_car;
    [Space]
    public GameObject red_car;
    public GameObject yellowdummy;
    public GameObject whitedummy;
    public GameObject reddummy;

    public bool flying;
    public GameObject MainControl;
    public GameObject rccCanvas;
    public GameObject drivingCam;
    public GameObject[] flyingRobo;
    public GameObject[] Cameras;
    /// <summary>
    /// Child named "par" of the player that is active at Start; waterboard_out shows it for four
    /// seconds.
    /// </summary>
    GameObject particle;

    /// <summary>
    /// Set only by showDriveButton and showDriveButton_its, and null until one of them runs, so
    /// those calls must come before sitInVehicle, sitIn, setin_its_vehicle or either exit.
    /// </summary>
    GameObject vehicle;
    /// <summary>
    /// Assigned only in sitInVehicle, and only when the quest is not the last one; the exit methods
    /// hide it if it is set.
    /// </summary>
    GameObject arrow;

    public bool driving;
    GameObject bike;
    GameObject dynamic_bike;
    /// <summary>
    /// One of the three scene cars picked by drive_car; it is still referenced after
    /// getOutOfVehicle_its parks it.
    /// </summary>
    GameObject dynamic_car;
    public bool on_board_touch_status = false;
    public bool its_car = false;
    /// <summary>
    /// Read from PlayerPrefs in Start, where a missing key gives 0; playmodeplayeridcheck reads the
    /// same keys into locals of the same names and leaves these fields unchanged.
    /// </summary>
    public int abc, abc1;

    public bool swim = false;

    QuestManager qms;
    public int questId;

    trigandshow triggerandshow;

    public bool sitinbool = false;

    MapMarker marker;


    // Start is called before the first frame update
    void Start()
    {
        abc = PlayerPrefs.GetInt("car1");
        abc1 = PlayerPrefs.GetInt("car2");
        qms = FindObjectOfType(typeof(QuestManager)) as QuestManager;
        triggerandshow = FindObjectOfType(typeof(trigandshow)) as trigandshow;
        swim = false;
        its_car = false;
        on_board_touch_status = false;
        board_status = false;
        // The active player must have a child named "par" at this point, because Transform.Find
        // returns null for a missing child and .gameObject would then throw.
        particle = GetComponent<dogsactive>().getActivePlayer().transform.Find("par").gameObject;
        Walk.gameObject.SetActive(false);
        flyingCtrlCanvas.gameObject.SetActive(false);
        // Cached once here; sitIn and sitout read qms.questId live instead.
        questId = qms.getQuestID();

        // The TouchController needs at least four touch zones, or an index here throws.
        GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[0].Show(true);
        GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[1].Show(true);
        GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[2].Show(true);
        GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[3].Show(true);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Requires a vehicle stored by showDriveButton that has an RCC_CarControllerV3 and a
    /// Rigidbody. Enabling the controller and clearing every Rigidbody constraint lets the car move
    /// under player control.
    /// </summary>
    public void sitInVehicle()
    {
        gameObject.GetComponent<dogsactive>().getActivePlayer().SetActive(false);
        gameObject.GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
        gameObject.GetComponent<dogsactive>().getActiveCamera().SetActive(false);
        WalkFromDrive.gameObject.SetActive(true);
        WalkFromDrive_its.gameObject.SetActive(false);
        Drive.gameObject.SetActive(false);
        rccCanvas.gameObject.SetActive(true);
        vehicle.GetComponent<RCC_CarControllerV3>().enabled = true;
        vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        // Transform.Find returns null when there is no "Pointer" child, so .gameObject throws; the
        // exception is only printed, so vehicles without a pointer still get through the rest of
        // the method.
        try
        {
            GameObject pointer = vehicle.transform.Find("Pointer").gameObject;
            pointer.SetActive(false);
        }
        catch (System.Exception ex)
        {
            print(ex);
        }
        // On the last quest arrow is not reassigned and keeps whatever it held before.
        if (!GetComponent<QuestManager>().lastQuest)
        {
            arrow = vehicle.transform.Find("ArrowObject").gameObject;
            if (GetComponent<QuestManager>().TargetPoint && arrow)
            {
                arrow.gameObject.SetActive(true);
                arrow.GetComponent<arrow>().target = GetComponent<QuestManager>().TargetPoint.transform;
            }

        }

        // The coroutine runs after this method returns, so on a car mission the arrow ends up
        // aimed at successTargetPoint half a second later, replacing the TargetPoint set above.
        if (GetComponent<QuestManager>().carMission)
        {
            if (arrow)
            {
                print("change car arrow");
                arrow.gameObject.SetActive(true);
                StartCoroutine(changeArrowDelay(GetComponent<QuestManager>().successTargetPoint.transform));
            }
        }


        Walk.gameObject.SetActive(false);
        Fly.gameObject.SetActive(false);
        drivingCam.GetComponent<VehicleCamera>().target = vehicle.transform;
        drivingCam.gameObject.SetActive(true);
        MainControl.SetActive(false);

        driving = true;
    }
    /// <summary>
    /// Boards the quest vehicle, child 3 of zone3enemies on quest 2 or of zone6enemies on quest 5,
    /// lowering its drag to 0.05; sitout puts it back to 5. On any other quest the drag, minimap
    /// and marker are left as they are.
    /// </summary>
    public void sitIn()
    {
        if(qms.questId == 2)
        {
            qms.zone3enemies.gameObject.transform.GetChild(3).GetComponent<Rigidbody>().drag = 0.05f;
            qms.zone3enemies.gameObject.transform.GetChild(4).gameObject.SetActive(true);

        }
        if (qms.questId == 5)
        {
            qms.zone6enemies.gameObject.transform.GetChild(3).GetComponent<Rigidbody>().drag = 0.05f;
            qms.zone6enemies.gameObject.transform.GetChild(4).gameObject.SetActive(true);

        }
        GetComponent<flying>().playercfpp.gameObject.SetActive(false);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
        GetComponent<dogsactive>().getActivePlayer().SetActive(false);
        GetComponent<dogsactive>().getActiveCamera().SetActive(false);
        rccCanvas.GetComponent<Canvas>().enabled = true;
        GetComponent<flying>().btn_flyin.gameObject.SetActive(false);
        GetComponent<flying>().btn_flyout.gameObject.SetActive(false);
        GetComponent<QuestManager>().runfa.gameObject.SetActive(false);
        drivingCam.gameObject.SetActive(true);
        triggerandshow.boardin.gameObject.SetActive(false);
        triggerandshow.boardout.gameObject.SetActive(true);
        
        Walk.gameObject.SetActive(false);
        Fly.gameObject.SetActive(false);

        // The camera follows the fourth child of the stored vehicle, so vehicle must be set and
        // must have at least four children.
        drivingCam.GetComponent<VehicleCamera>().target = vehicle.gameObject.transform.GetChild(3).transform;

        // The minimap now follows the ridden vehicle and its own marker is turned off; sitout
        // turns the marker back on.
        if (qms.questId == 2)
        {
            qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<QuestManager>().zone3enemies.transform.GetChild(3).transform;
            qms.zone3enemies.gameObject.transform.GetChild(3).GetComponentInChildren<MapMarker>().isActive = false;
        }
        if (qms.questId == 5)
        {
            qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<QuestManager>().zone6enemies.transform.GetChild(3).transform;
            qms.zone6enemies.gameObject.transform.GetChild(3).GetComponentInChildren<MapMarker>().isActive = false;
        }


        driving = true;
        sitinbool = true;
    }

    /// <summary>
    /// Reverses sitIn. It shows the first entry of dogsactive.models rather than calling
    /// getActivePlayer.
    /// </summary>
    public void sitout()
    {
        rccCanvas.GetComponent<Canvas>().enabled = false;
        GetComponent<flying>().playercfpp.gameObject.SetActive(true);
        if(qms.questId == 2)
        {
            qms.zone3enemies.gameObject.transform.GetChild(3).GetComponent<Rigidbody>().drag = 5;
        }
        if(qms.questId == 5)
        {
            qms.zone6enemies.gameObject.transform.GetChild(3).GetComponent<Rigidbody>().drag = 5;
        }
        GetComponent<dogsactive>().models[0].gameObject.SetActive(true);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
        GetComponent<dogsactive>().getActiveCamera().SetActive(true);
        GetComponent<flying>().btn_flyin.gameObject.SetActive(true);
        GetComponent<flying>().btn_flyout.gameObject.SetActive(false);
        GetComponent<QuestManager>().runfa.gameObject.SetActive(true);
        drivingCam.gameObject.SetActive(false);

        // The dog is placed 4 units along world x from child 3 of the zone ridden on this quest:
        // zone 6 on quest 5, else zone 3. For example, a vehicle at (10,0,20) puts the dog at
        // (14,0,20). The minimap follows the dog again.
        GameObject zone = qms.questId == 5 ? qms.zone6enemies : qms.zone3enemies;
        Vector3 pos = new Vector3(4, 0, 0);
        GetComponent<dogsactive>().germanshepherds.transform.position = zone.transform.GetChild(3).transform.position + pos;
        GetComponent<dogsactive>().germanshepherds.transform.rotation = zone.transform.GetChild(3).transform.rotation;
        qms.minimap.GetComponent<MapCanvasController>().playerTransform = GetComponent<dogsactive>().germanshepherds.transform;

        triggerandshow.boardin.gameObject.SetActive(false);
        triggerandshow.boardout.gameObject.SetActive(false);
        Walk.gameObject.SetActive(false);
        Fly.gameObject.SetActive(false);
        driving = false;
        sitinbool = false;
        // The marker that sitIn hid on the ridden zone's vehicle is shown again.
        zone.gameObject.transform.GetChild(3).GetComponentInChildren<MapMarker>().isActive = true;
    }

    /// <summary>
    /// Reverses setin_its_vehicle. It swaps the driven scene car for a falling dummy of the same
    /// colour and parks the scene car away.
    /// </summary>
    public void getOutOfVehicle_its()
    {
        btn_laser.gameObject.SetActive(true);
        GetComponent<flying>().btn_flyin.gameObject.SetActive(true);
        its_car = false;
        driving = false;

        GetComponent<dogsactive>().models[0].gameObject.SetActive(true);

        GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
        GetComponent<dogsactive>().getActiveCamera().SetActive(true);
        rccCanvas.gameObject.SetActive(false);

        if (arrow)
        {
            arrow.gameObject.SetActive(false);
        }



        if (dynamic_car)
        {
            // Keeps the player's height and offsets x and z by 5; a car at (10,2,20) with the
            // player at y 1 puts the player at (15,1,25).
            GetComponent<dogsactive>().getActivePlayer().transform.position = new Vector3(dynamic_car.transform.position.x + 5, GetComponent<dogsactive>().getActivePlayer().transform.position.y, dynamic_car.transform.position.z + 5);
        }

        // The colour comes from the trigger vehicle's name, matched case-insensitively in the
        // order yellow, white, red, so a name containing both "yellow" and "red" gives yellow. Any
        // name containing the letters "red", such as "Covered", counts as red.
        if (Regex.IsMatch(vehicle.transform.name, "yellow", RegexOptions.IgnoreCase))
        {
            // The dummy takes the car's position and the rotation of the car's child 1, with its
            // collider and gravity turned on.
            dummy_obj = Instantiate(yellowdummy, dynamic_car.transform.position, dynamic_car.transform.GetChild(1).transform.rotation);
            dummy_obj.GetComponent<BoxCollider>().enabled = true;
            dummy_obj.GetComponent<Rigidbody>().useGravity = true;
        }
        else if (Regex.IsMatch(vehicle.transform.name, "white", RegexOptions.IgnoreCase))
        {
            dummy_obj = Instantiate(whitedummy, dynamic_car.transform.position, dynamic_car.transform.GetChild(1).transform.rotation);
            dummy_obj.GetComponent<BoxCollider>().enabled = true;
            dummy_obj.GetComponent<Rigidbody>().useGravity = true;
        }
        else if (Regex.IsMatch(vehicle.transform.name, "red", RegexOptions.IgnoreCase))
        {
            dummy_obj = Instantiate(reddummy, dynamic_car.transform.position, dynamic_car.transform.GetChild(1).transform.rotation);
            dummy_obj.GetComponent<BoxCollider>().enabled = true;
            dummy_obj.GetComponent<Rigidbody>().useGravity = true;
        }
        // The scene car is parked at (500,-15,500) and not destroyed; drive_car moves it back onto
        // a trigger vehicle on the next entry.
        dynamic_car.transform.position = new Vector3(500, -15, 500);

        WalkFromDrive.gameObject.SetActive(false);
        WalkFromDrive_its.gameObject.SetActive(false);
        Drive.gameObject.SetActive(false);
        drivingCam.gameObject.SetActive(false);
        MainControl.SetActive(true);
    }

    /// <summary>
    /// Reverses sitInVehicle. If a vehicle is stored, the player is put beside it at the player's
    /// own height.
    /// </summary>
    public void getOutOfVehicle()
    {
        GetComponent<flying>().btn_flyin.gameObject.SetActive(true);
        driving = false;
        GetComponent<dogsactive>().getActivePlayer().SetActive(true);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
        GetComponent<dogsactive>().getActiveCamera().SetActive(true);
        btn_laser.gameObject.SetActive(true);

        if (arrow)
        {
            arrow.gameObject.SetActive(false);
        }

        if (vehicle)
        {
            // Offsets are 6 in x and 1 in z; a vehicle at (10,0,20) with the player at y 1 gives
            // (16,1,21).
            GetComponent<dogsactive>().getActivePlayer().transform.position = new Vector3(vehicle.transform.position.x + 6, GetComponent<dogsactive>().getActivePlayer().transform.position.y, vehicle.transform.position.z + 1);

        }

        Walk.gameObject.SetActive(false);
        rccCanvas.gameObject.SetActive(false);
        WalkFromDrive.gameObject.SetActive(false);
        WalkFromDrive_its.gameObject.SetActive(false);
        Drive.gameObject.SetActive(false);
        drivingCam.gameObject.SetActive(false);
        MainControl.SetActive(true);
    }

    /// <summary>
    /// Uses the static gameplay.count to pick a flyingRobo entry, then shows its "CamRot" child
    /// from two seconds to four seconds after the start.
    /// </summary>
    IEnumerator successCam()
    {
        GameObject rotcam = flyingRobo[gameplay.count].transform.Find("CamRot").gameObject;
        yield return new WaitForSeconds(2);
        rotcam.SetActive(true);
        yield return new WaitForSeconds(2);
        rotcam.SetActive(false);
    }

    /// <summary>
    /// The arrow field is read only when the delay ends, so if arrow changes in that half second,
    /// the newer arrow is the one retargeted.
    /// </summary>
    IEnumerator changeArrowDelay(Transform newTarget)
    {
        yield return new WaitForSeconds(0.5f);
        arrow.GetComponent<arrow>().target = newTarget;

    }
    /// <summary>
    /// Only stores the vehicle and shows the Drive button; entering happens later, when the button
    /// is pressed.
    /// </summary>
    public void showDriveButton(GameObject vehicle)
    {
        this.vehicle = vehicle;
        Drive.gameObject.SetActive(true);
        WalkFromDrive.gameObject.SetActive(false);
    }

    public void showDriveButton_its(GameObject vehicle)
    {
        this.vehicle = vehicle;
        Drive_its.gameObject.SetActive(true);
        WalkFromDrive.gameObject.SetActive(false);
    }
    /// <summary>
    /// Bikes are kept in dynamic_bike, not vehicle, and bikeout reads that field.
    /// </summary>
    public void show_bikeDriveButton(GameObject vehicle)
    {
        dynamic_bike = vehicle;
        bike_in_btn.gameObject.SetActive(true);
        WalkFromDrive.gameObject.SetActive(false);
        bike_out_btn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the player and turns the trigger vehicle into one of the three scene cars through
    /// drive_car.
    /// </summary>
    public void setin_its_vehicle()
    {
        its_car = true;
        GetComponent<dogsactive>().getActivePlayer().SetActive(false);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(false);
        GetComponent<dogsactive>().getActiveCamera().SetActive(false);
        WalkFromDrive_its.gameObject.SetActive(true);
        Drive_its.gameObject.SetActive(false);
        board_in.gameObject.SetActive(false);

        // A vehicle name matching no colour leaves dynamic_car unset. drive_car is then not
        // called, and the player stays hidden with no car to drive.
        if (Regex.IsMatch(vehicle.transform.name, "yellow", RegexOptions.IgnoreCase))
        {
            drive_car("yellow");
        }
        else if (Regex.IsMatch(vehicle.transform.name, "white", RegexOptions.IgnoreCase))
        {
            drive_car("white");
        }
        else if (Regex.IsMatch(vehicle.transform.name, "red", RegexOptions.IgnoreCase))
        {
            drive_car("red");
        }
    }

    /// <summary>
    /// A prebuilt car of the matching colour (yellow, white or red) is teleported onto the trigger
    /// vehicle, which is then moved to (0,0,50).
    /// </summary>
    void drive_car(string car)
    {
        if (car == "yellow")
        {
            dynamic_car = yellow_car;
            dynamic_car.transform.position = vehicle.transform.position;
            dynamic_car.transform.rotation = vehicle.transform.rotation;

        }
        else if (car == "red")
        {
            dynamic_car = red_car;
            dynamic_car.transform.position = vehicle.transform.position;
            dynamic_car.transform.rotation = vehicle.transform.rotation;
        }
        else if (car == "white")
        {
            dynamic_car = white_car;
            dynamic_car.transform.position = vehicle.transform.position;
            dynamic_car.transform.rotation = vehicle.transform.rotation;
        }

        // The driven car gets the "Player" tag.
        if (dynamic_car)
        {
            dynamic_car.tag = "Player";
        }

        // Only the first Renderer found in the children is toggled. It is turned off and back on
        // within the same call, and the trigger vehicle itself is moved to (0,0,50).
        vehicle.GetComponentInChildren<Renderer>().enabled = false;
        vehicle.transform.position = new Vector3(0, 0, 50);
        vehicle.GetComponentInChildren<Renderer>().enabled = true;

        Walk.gameObject.SetActive(false);
        Fly.gameObject.SetActive(false);
        rccCanvas.gameObject.SetActive(true);
        // The camera follows the scene car, not the trigger vehicle.
        drivingCam.GetComponent<VehicleCamera>().target = dynamic_car.transform;
        drivingCam.SetActive(true);
        dynamic_car.gameObject.SetActive(true);
        MainControl.SetActive(false);
        driving = true;

    }

    /// <summary>
    /// Shows board_out when PlayerPrefs "car1" is 1, and also hides board_in in that case; "car2"
    /// equal to 2 shows board_out only. Both values are logged under the same "abc value" text.
    /// </summary>
    void playmodeplayeridcheck()
    {
        int abc = PlayerPrefs.GetInt("car1");
        print("abc value " + abc);
        if (abc == 1)
        {
            board_out.gameObject.SetActive(true);
            board_in.gameObject.SetActive(false);
        }
        int abc1 = PlayerPrefs.GetInt("car2");
        print("abc value " + abc1);
        if (abc1 == 2)
        {
            board_out.gameObject.SetActive(true);
        }
    }



    /// <summary>
    /// Clears board_status and shows runfa before the timed return to the dog in waterboard_out.
    /// </summary>
    public void watr_b_out()
    {
        board_status = false;
        GetComponent<QuestManager>().runfa.gameObject.SetActive(true);
        StartCoroutine(waterboard_out());
    }
    /// <summary>
    /// Takes four seconds in all. The dog is first moved to the active player's position and
    /// rotation, with the particle and touch controls on. After two seconds the spider and its
    /// joystick are swapped for the dog and its joysticks, and the minimap and camera follow the
    /// dog. Two seconds later the particle turns off.
    /// </summary>
    public IEnumerator waterboard_out()
    {
        particle.SetActive(true);
        qms.RCCCanvas.gameObject.SetActive(false);
        this.GetComponent<dogsactive>().germanshepherds.transform.position = this.GetComponent<dogsactive>().getActivePlayer().transform.position;
        this.GetComponent<dogsactive>().germanshepherds.transform.rotation = this.GetComponent<dogsactive>().getActivePlayer().transform.rotation;
        this.GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[0].Show(true);
        this.GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[1].Show(true);
        this.GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[2].Show(true);
        this.GetComponent<dogsactive>().cfpp.GetComponent<TouchController>().touchZones[3].Show(true);
        this.GetComponent<dogsactive>().cfpp.SetActive(true);
        yield return new WaitForSeconds(2f);
        this.GetComponent<dogsactive>().germanshepherds.SetActive(true);
        this.GetComponent<dogsactive>().spider.SetActive(false);
        this.GetComponent<dogsactive>().joysticks.SetActive(true);
        this.GetComponent<dogsactive>().spider_joystick.SetActive(false);
        qms.minimap.GetComponent<MapCanvasController>().playerTransform = this.GetComponent<dogsactive>().germanshepherds.transform;
        this.GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().target = this.GetComponent<dogsactive>().germanshepherds.transform;
        // The camera is set to a fixed follow setup for the dog: distance 7.79, height 3.94 and
        // angle 16.38.
        this.GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().distance = 7.79f;
        this.GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().height = 3.94f;
        this.GetComponent<dogsactive>().getActiveCamera().GetComponent<VehicleCamera>().Angle = 16.38f;
        yield return new WaitForSeconds(2f);
        particle.SetActive(false);
    }

    /// <summary>
    /// Reverses a bike ride. The bike is destroyed rather than parked, so show_bikeDriveButton must
    /// store a new bike before the next ride.
    /// </summary>
    public void bikeout()
    {
        btn_laser.gameObject.SetActive(true);
        GetComponent<flying>().btn_flyin.gameObject.SetActive(true);
        driving = false;
        GetComponent<dogsactive>().getActivePlayer().SetActive(true);
        GetComponent<dogsactive>().getActiveJoystick().SetActive(true);
        GetComponent<dogsactive>().getActiveCamera().SetActive(true);
        if (arrow)
        {
            arrow.gameObject.SetActive(false);
        }
        if (dynamic_bike)
        {
            // Unlike the car exits, this uses the bike's own height; a bike at (10,1,20) puts the
            // player at (15,1,25).
            GetComponent<dogsactive>().getActivePlayer().transform.position = new Vector3(dynamic_bike.transform.position.x + 5, dynamic_bike.transform.position.y, dynamic_bike.transform.position.z + 5);
        }
        // This runs outside the check above, so dynamic_bike must be set when bikeout is called.
        dummy_obj = Instantiate(bike_dummy, dynamic_bike.transform.position, dynamic_bike.transform.GetChild(1).transform.rotation);
        dummy_obj.GetComponent<BoxCollider>().enabled = true;
        dummy_obj.GetComponent<Rigidbody>().useGravity = true;
        dynamic_bike.SetActive(false);
        Destroy(dynamic_bike.gameObject);
        bike_canvas.gameObject.SetActive(false);
        WalkFromDrive.gameObject.SetActive(false);
        Drive.gameObject.SetActive(false);
        bike_out_btn.gameObject.SetActive(false);
        bike_cam.gameObject.SetActive(false);
        MainControl.SetActive(true);
    }

    /// <summary>
    /// Hides every entry button, and the two exit buttons WalkFromDrive and bike_out_btn.
    /// </summary>
    public void hideDriveButton()
    {
        Drive.gameObject.SetActive(false);
        WalkFromDrive.gameObject.SetActive(false);
        Drive_its.gameObject.SetActive(false);
        bike_in_btn.gameObject.SetActive(false);
        bike_out_btn.gameObject.SetActive(false);
    }

    public void spawnWalkerAtPoint(Vector3 pos)
    {
        GetComponent<dogsactive>().getActivePlayer().transform.position = pos;
    }

    public void duyoff()
    {
        StartCoroutine(dummyoff());
    }

    /// <summary>
    /// Enables gravity on dummy_obj after two seconds, then destroys it five seconds later. The
    /// field is read at each step, so a dummy spawned in between is the one affected.
    /// </summary>
    IEnumerator dummyoff()
    {
        yield return new WaitForSeconds(2f);
        dummy_obj.GetComponent<Rigidbody>().useGravity = true;
        yield return new WaitForSeconds(5f);
        Destroy(dummy_obj.gameObject);
    }

    public void laser()
    {
        StartCoroutine(laseron());
    }

    /// <summary>
    /// Uses the same timing as dummyoff: gravity on dummy_obj after two seconds, then destroy five
    /// seconds later.
    /// </summary>
    IEnumerator laseron()
    {
        yield return new WaitForSeconds(2f);
        dummy_obj.GetComponent<Rigidbody>().useGravity = true;
        yield return new WaitForSeconds(5f);
        Destroy(dummy_obj.gameObject);
    }


}
