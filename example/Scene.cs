/*
 * Builds inside Engine the scene the game's scripts expect and wires its objects into the public
 * fields of the five scripts on the player. Build empties Engine first, so every call starts from
 * no objects, a zeroed clock and empty PlayerPrefs, and the caller presses Start on the returned
 * player itself. Button, Car and Group all make their objects through Obj. Each child is made
 * after its parent, so GetChild indices follow creation order. Board only switches which objects
 * are shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code, as plainly as the jobs need, the scene that a Unity scene file would hold.
/// </summary>
public static class Scene
{
    /// <summary>Empties the engine and builds the scene; returns the player, which carries the scripts.</summary>
    public static GameObject Build()
    {
        // Reset also clears PlayerPrefs, so any quest saved before this call is lost; callers that
        // need a saved quest set it after Build, as the tests do.
        Engine.Reset();
        // All five scripts share one object, so a message sent to the player reaches whichever of
        // them declares that method.
        GameObject player = new GameObject("Player", typeof(Tranformation), typeof(dogsactive), typeof(flying), typeof(QuestManager), typeof(Tutorials));
        Tranformation t = player.GetComponent<Tranformation>();
        dogsactive dogs = player.GetComponent<dogsactive>();
        flying fly = player.GetComponent<flying>();
        QuestManager quests = player.GetComponent<QuestManager>();

        dogs.germanshepherds = Obj("dog", null, new Vector3(0, 1, 0));
        Obj("par", dogs.germanshepherds).SetActive(false);
        dogs.models = new[] { dogs.germanshepherds };
        dogs.spider = Obj("water board", null, new Vector3(80, 0, 30));
        // A quarter turn about the y axis, so that the dog taking the board's rotation when it
        // leaves the board can be told apart from the identity rotation the dog starts with.
        dogs.spider.transform.rotation = new Quaternion(0, 0.70711f, 0, 0.70711f);
        dogs.spider.SetActive(false);
        dogs.joysticks = Obj("joystick");
        dogs.spider_joystick = Obj("board joystick");
        dogs.spider_joystick.SetActive(false);
        dogs.cfpp = fly.playercfpp = Obj("touch controls", null, default, typeof(TouchController));
        TouchZone[] zones = new TouchZone[4];
        for (int i = 0; i < zones.Length; i++)
            zones[i] = Obj("touch zone " + i, dogs.cfpp, default, typeof(TouchZone)).GetComponent<TouchZone>();
        dogs.cfpp.GetComponent<TouchController>().touchZones = zones;
        dogs.walkerCamera = Obj("walker camera", null, default, typeof(VehicleCamera));

        fly.btn_flyin = Button("fly in button", true);
        fly.btn_flyout = Button("fly out button", false);
        trigandshow boardButtons = Obj("board buttons", null, default, typeof(trigandshow)).GetComponent<trigandshow>();
        t.board_in = boardButtons.boardin = Button("board in button", true);
        t.board_out = boardButtons.boardout = Button("board out button", false);

        t.Walk = Button("walk button", true);
        t.Fly = Button("fly button", true);
        t.Drive = Button("drive button", false);
        t.Drive_its = Button("drive its button", false);
        t.WalkFromDrive = Button("walk from drive button", false);
        t.WalkFromDrive_its = Button("walk from its button", false);
        t.bike_in_btn = Button("bike in button", false);
        t.bike_out_btn = Button("bike out button", false);
        t.btn_laser = Obj("laser button");
        t.MainControl = Obj("main controls");
        t.flyingCtrlCanvas = Obj("flying controls", null, default, typeof(Canvas)).GetComponent<Canvas>();
        t.rccCanvas = quests.RCCCanvas = Obj("RCC canvas", null, default, typeof(Canvas));
        t.rccCanvas.SetActive(false);
        t.drivingCam = Obj("driving camera", null, default, typeof(VehicleCamera));
        t.drivingCam.SetActive(false);
        t.bike_canvas = Obj("bike canvas", null, default, typeof(Canvas)).GetComponent<Canvas>();
        t.bike_canvas.gameObject.SetActive(false);
        t.bike_cam = Obj("bike camera", null, default, typeof(Camera)).GetComponent<Camera>();
        t.bike_cam.gameObject.SetActive(false);

        // The colour word in a car's name picks the car driven through showDriveButton_its:
        // "yellow taxi" gives the yellow car, while "parked car" has no colour and drives nothing.
        Car("parked car", new Vector3(10, 0, 20));
        Car("yellow taxi", new Vector3(30, 0, 20));
        Car("white van", new Vector3(40, 0, 20));
        Car("red cab", new Vector3(50, 0, 20));
        Car("bike", new Vector3(60, 1, 20));
        // The driven cars wait hidden far off at (500, -15, 500); the tests expect the chosen one
        // to be moved to the trigger car's place and sent back here on leaving.
        t.yellow_car = Car("yellow car", new Vector3(500, -15, 500));
        t.white_car = Car("white car", new Vector3(500, -15, 500));
        t.red_car = Car("red car", new Vector3(500, -15, 500));
        t.yellow_car.SetActive(false);
        t.white_car.SetActive(false);
        t.red_car.SetActive(false);
        // Dummies sit at (0, -100, 0); on leaving, the tests expect a clone named with "(Clone)"
        // appended at the spot where the vehicle stood.
        t.yellowdummy = Car("yellow dummy", new Vector3(0, -100, 0));
        t.whitedummy = Car("white dummy", new Vector3(0, -100, 0));
        t.reddummy = Car("red dummy", new Vector3(0, -100, 0));
        t.bike_dummy = Car("bike dummy", new Vector3(0, -100, 0));

        quests.zone3enemies = Group("zone 3", new Vector3(100, 0, 0));
        quests.zone6enemies = Group("zone 6", new Vector3(200, 0, 0));
        quests.minimap = Obj("minimap", null, default, typeof(MapCanvasController));
        quests.minimap.GetComponent<MapCanvasController>().playerTransform = dogs.germanshepherds.transform;
        quests.TargetPoint = Obj("target point", null, new Vector3(0, 0, 300));
        quests.successTargetPoint = Obj("success point", null, new Vector3(0, 0, 400));
        quests.runfa = Obj("run button");
        quests.carMission = true;

        Tutorials tutorials = player.GetComponent<Tutorials>();
        // A hidden panel with three hidden children: each tutorialOk press is expected to show the
        // next child, and the press after the last starts the saved quest.
        tutorials.tutorialPanel = Button("tutorial", false);
        for (int i = 0; i < 3; i++)
            Obj("panel " + i, tutorials.tutorialPanel.gameObject).SetActive(false);
        return player;
    }

    /// <summary>Puts the dog on the water board, as the game's board trigger (not in these scripts) does.</summary>
    public static void Board(GameObject player)
    {
        dogsactive dogs = player.GetComponent<dogsactive>();
        dogs.germanshepherds.SetActive(false);
        dogs.joysticks.SetActive(false);
        dogs.spider.SetActive(true);
        dogs.spider_joystick.SetActive(true);
    }

    static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, params Type[] scripts)
    {
        GameObject obj = new GameObject(name, scripts);
        // position is in world terms; Transform keeps only the offset from the parent, so a child
        // made at its parent's position sits at offset zero and moves with it.
        obj.transform.parent = parent?.transform;
        obj.transform.position = position;
        return obj;
    }

    static Image Button(string name, bool shown)
    {
        GameObject button = Obj(name, null, default, typeof(Image));
        button.SetActive(shown);
        return button.GetComponent<Image>();
    }

    /// <summary>A parked vehicle or dummy: controller off, body frozen, children "Pointer", body (child 1) and "ArrowObject".</summary>
    static GameObject Car(string name, Vector3 position)
    {
        GameObject car = Obj(name, null, position, typeof(RCC_CarControllerV3), typeof(Rigidbody), typeof(BoxCollider));
        car.GetComponent<RCC_CarControllerV3>().enabled = false;
        car.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        car.GetComponent<Rigidbody>().useGravity = false;
        car.GetComponent<BoxCollider>().enabled = false;
        Obj("Pointer", car, position);
        Obj("body", car, position, typeof(Renderer)).transform.rotation = new Quaternion(0, 0.38268f, 0, 0.92388f);
        Obj("ArrowObject", car, position, typeof(arrow)).SetActive(false);
        return car;
    }

    /// <summary>A quest's enemy group: five children, child 3 the ridden vehicle with a map marker below it, child 4 hidden.</summary>
    static GameObject Group(string name, Vector3 position)
    {
        GameObject group = Obj(name, null, position);
        for (int i = 0; i < 5; i++)
            Obj(name + " child " + i, group, position + new Vector3(i, 0, 0));
        GameObject vehicle = group.transform.GetChild(3).gameObject;
        vehicle.AddComponent(typeof(Rigidbody));
        // Drag 5 is the resting value: riding is expected to set 0.05 and sitout to put 5 back.
        vehicle.GetComponent<Rigidbody>().drag = 5;
        // The marker is a child of the vehicle so that GetComponentInChildren on the vehicle finds
        // it; riding is expected to switch it off.
        Obj(name + " marker", vehicle, vehicle.transform.position, typeof(MapMarker));
        group.transform.GetChild(4).gameObject.SetActive(false);
        return group;
    }
}
