/*
 * Each test builds the example scene afresh, presses the player's buttons by name through
 * SendMessage, advances Engine's clock where a job waits, and checks the objects and fields the
 * press should change. The field initializer builds the scene and the constructor presses Start,
 * so a test begins after Start, with PlayerPrefs cleared before Start ran. A test that needs state
 * before Start builds again itself, and the properties read the scripts from the current player,
 * so they follow such a rebuild.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the scripts on the example's scene, then the rules the jobs rest on. One class,
/// so that tests never share the engine's static scene at once.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this initializer gives every test its own
    /// scene.
    /// </summary>
    GameObject player = Scene.Build();

    public JobTests() => Press("Start");

    Tranformation T => player.GetComponent<Tranformation>();
    dogsactive Dogs => player.GetComponent<dogsactive>();
    QuestManager Quests => player.GetComponent<QuestManager>();
    VehicleCamera DrivingCamera => T.drivingCam.GetComponent<VehicleCamera>();

    /// <summary>
    /// With no value the message needs a method with no parameters; a name that no script declares
    /// makes SendMessage throw, failing the test.
    /// </summary>
    void Press(string button, object value = null) => player.SendMessage(button, value);

    [Fact]
    public void StartHidesWalkAndFlyingControlsCachesQuestRemembersParticleShowsTouchZones()
    {
        // Rebuilt so the quest can be saved before Start runs; Start is then expected to have
        // taken quest 3 into Tranformation's questId.
        player = Scene.Build();
        Quests.setQuestID(3);
        Press("Start");
        Assert.False(T.Walk.gameObject.activeSelf);
        Assert.False(T.flyingCtrlCanvas.gameObject.activeSelf);
        Assert.Equal(3, T.questId);
        Assert.All(Dogs.cfpp.GetComponent<TouchController>().touchZones, zone => Assert.True(zone.shown));
        Press("watr_b_out");
        Assert.True(Dogs.germanshepherds.transform.Find("par").gameObject.activeSelf);
    }

    [Fact]
    public void TutorialShowsEachPanelInTurnThenStartsTheSavedQuestAfterTheLast()
    {
        PlayerPrefs.SetInt("Quest", 4);
        Transform panel = player.GetComponent<Tutorials>().tutorialPanel.transform;
        // Press i + 1 shows the panel and child i and hides child i - 1; with three children, the
        // fourth press below starts the saved quest 4 and hides the panel.
        for (int i = 0; i < panel.childCount; i++)
        {
            Press("tutorialOk");
            Assert.True(panel.gameObject.activeSelf && panel.GetChild(i).gameObject.activeSelf);
            Assert.True(i == 0 || !panel.GetChild(i - 1).gameObject.activeSelf);
            Assert.Equal(0, Quests.questId);
        }
        Press("tutorialOk");
        Assert.Equal(4, Quests.questId);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void DriveAParkedCar()
    {
        GameObject car = GameObject.Find("parked car");
        arrow arrow = car.transform.Find("ArrowObject").GetComponent<arrow>();
        Press("showDriveButton", car);
        Press("sitInVehicle");
        Assert.False(Dogs.germanshepherds.activeSelf || Dogs.joysticks.activeSelf || Dogs.walkerCamera.activeSelf);
        Assert.True(car.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
        Assert.False(car.transform.Find("Pointer").gameObject.activeSelf);
        Assert.True(arrow.gameObject.activeSelf);
        Assert.Equal(Quests.TargetPoint.transform, arrow.target);
        // 0.46875 and 0.03125 are exact in binary, so the clock lands on exactly 0.5 seconds: the
        // target is still TargetPoint just before that and successTargetPoint at 0.5.
        Engine.Advance(0.46875f);
        Assert.Equal(Quests.TargetPoint.transform, arrow.target);
        Engine.Advance(0.03125f);
        Assert.Equal(Quests.successTargetPoint.transform, arrow.target);
        Assert.Equal(car.transform, DrivingCamera.target);
        Press("getOutOfVehicle");
        // The car stands at (10, 0, 20), so the dog is expected at its place plus (6, 1, 1).
        Assert.Equal(new Vector3(16, 1, 21), Dogs.germanshepherds.transform.position);
    }

    [Fact]
    public void DriveAnItsCarByColour()
    {
        GameObject taxi = GameObject.Find("yellow taxi");
        Press("showDriveButton_its", taxi);
        Press("setin_its_vehicle");
        Assert.True(T.yellow_car.activeSelf);
        Assert.Equal(new Vector3(30, 0, 20), T.yellow_car.transform.position);
        Assert.Equal("Player", T.yellow_car.tag);
        Assert.Equal(T.yellow_car.transform, DrivingCamera.target);
        Assert.Equal(new Vector3(0, 0, 50), taxi.transform.position);
        Press("getOutOfVehicle_its");
        Assert.Equal(new Vector3(30, 0, 20), GameObject.Find("yellow dummy(Clone)").transform.position);
        Assert.Equal(new Vector3(500, -15, 500), T.yellow_car.transform.position);
        // The dog lands at the yellow car's place, (30, 0, 20), plus (5, 1, 5).
        Assert.Equal(new Vector3(35, 1, 25), Dogs.germanshepherds.transform.position);
    }

    [Theory]
    [InlineData("White Van", "white car")]
    [InlineData("red cab with yellow stripes", "yellow car")]
    public void ItsCarIsTheFirstOfYellowWhiteRedInTheNameWhateverTheCase(string name, string driven)
    {
        // The parked car is renamed to test the rule: "White Van" matches white in any case, and
        // "red cab with yellow stripes" gives yellow, so yellow is checked before red whatever the
        // order of the words.
        GameObject trigger = GameObject.Find("parked car");
        trigger.name = name;
        Press("showDriveButton_its", trigger);
        Press("setin_its_vehicle");
        Assert.Equal(driven, DrivingCamera.target.name);
    }

    [Fact]
    public void ItsCarWithNoColourInItsNameDrivesNothing()
    {
        Press("showDriveButton_its", GameObject.Find("parked car"));
        Press("setin_its_vehicle");
        Assert.False(T.driving || T.drivingCam.activeSelf || Dogs.germanshepherds.activeSelf);
    }

    [Fact]
    public void RideTheQuestVehicle()
    {
        // Quest 2 rides zone 3's child 3 and quest 5 rides zone 6's child 3, through the same
        // sitIn and sitout presses.
        Quests.setQuestID(2);
        Transform ridden = Quests.zone3enemies.transform.GetChild(3);
        MapMarker marker = ridden.GetComponentInChildren<MapMarker>();
        Press("showDriveButton", Quests.zone3enemies);
        Press("sitIn");
        Assert.Equal(0.05f, ridden.GetComponent<Rigidbody>().drag);
        Assert.True(Quests.zone3enemies.transform.GetChild(4).gameObject.activeSelf);
        Assert.Equal(ridden, Quests.minimap.GetComponent<MapCanvasController>().playerTransform);
        Assert.False(marker.isActive);
        Assert.Equal(ridden, DrivingCamera.target);
        Press("sitout");
        // Zone 3's child 3 stands at (103, 0, 0), so the dog is expected at (107, 0, 0).
        Assert.Equal(ridden.position + new Vector3(4, 0, 0), Dogs.germanshepherds.transform.position);
        Assert.True(marker.isActive);
        Assert.Equal(Dogs.germanshepherds.transform, Quests.minimap.GetComponent<MapCanvasController>().playerTransform);
        Assert.True(Dogs.germanshepherds.activeSelf && Dogs.joysticks.activeSelf && Dogs.walkerCamera.activeSelf && Dogs.cfpp.activeSelf);

        Quests.setQuestID(5);
        Transform ridden6 = Quests.zone6enemies.transform.GetChild(3);
        Press("showDriveButton", Quests.zone6enemies);
        Press("sitIn");
        Assert.Equal(0.05f, ridden6.GetComponent<Rigidbody>().drag);
        Assert.Equal(ridden6, Quests.minimap.GetComponent<MapCanvasController>().playerTransform);
        Assert.False(ridden6.GetComponentInChildren<MapMarker>().isActive);
        Assert.Equal(ridden6, DrivingCamera.target);
        Press("sitout");
        Assert.Equal(ridden6.position + new Vector3(4, 0, 0), Dogs.germanshepherds.transform.position);
    }

    [Fact]
    public void SitoutStopsTheVehicleOfTheQuestStartedAfterStart()
    {
        // The quest starts through the tutorial, after Start: the loop presses childCount + 1 = 4
        // times, the last press starting quest 2, and sitout must still restore drag 5 on zone 3's
        // vehicle.
        PlayerPrefs.SetInt("Quest", 2);
        for (int press = 0; press <= player.GetComponent<Tutorials>().tutorialPanel.transform.childCount; press++)
            Press("tutorialOk");
        Assert.Equal(2, Quests.questId);
        Press("showDriveButton", Quests.zone3enemies);
        Press("sitIn");
        Press("sitout");
        Assert.Equal(5f, Quests.zone3enemies.transform.GetChild(3).GetComponent<Rigidbody>().drag);
    }

    [Fact]
    public void LeaveTheBike()
    {
        GameObject bike = GameObject.Find("bike");
        Vector3 at = bike.transform.position;
        T.bike_canvas.gameObject.SetActive(true);
        T.bike_cam.gameObject.SetActive(true);
        Press("show_bikeDriveButton", bike);
        Press("bikeout");
        // The bike stands at (60, 1, 20): the dog lands at (65, 1, 25), the bike dummy's clone
        // takes the bike's place, and the bike itself is destroyed, which makes it test false.
        Assert.Equal(at + new Vector3(5, 0, 5), Dogs.germanshepherds.transform.position);
        Assert.Equal(at, GameObject.Find("bike dummy(Clone)").transform.position);
        Assert.False(bike);
        Assert.False(T.bike_canvas.gameObject.activeSelf || T.bike_cam.gameObject.activeSelf || T.bike_out_btn.gameObject.activeSelf);
    }

    [Fact]
    public void LeaveTheWaterBoard()
    {
        Scene.Board(player);
        GameObject dog = Dogs.germanshepherds, particle = dog.transform.Find("par").gameObject;
        Press("watr_b_out");
        // The water board stands at (80, 0, 30), turned a quarter turn about y; the dog takes both
        // at once, before the two-second wait.
        Assert.Equal(Dogs.spider.transform.position, dog.transform.position);
        Assert.Equal(Dogs.spider.transform.rotation, dog.transform.rotation);
        Assert.True(particle.activeSelf);
        // At two seconds the board is swapped back for the dog and the walker camera gets its
        // walking settings; the particle is still shown then and hidden by four seconds.
        Engine.Advance(2);
        Assert.False(Dogs.spider.activeSelf || Dogs.spider_joystick.activeSelf);
        Assert.True(dog.activeSelf && Dogs.joysticks.activeSelf);
        Assert.Equal(dog.transform, Quests.minimap.GetComponent<MapCanvasController>().playerTransform);
        VehicleCamera camera = Dogs.walkerCamera.GetComponent<VehicleCamera>();
        Assert.Equal((dog.transform, 7.79f, 3.94f, 16.38f), (camera.target, camera.distance, camera.height, camera.Angle));
        Assert.True(particle.activeSelf);
        Engine.Advance(2);
        Assert.False(particle.activeSelf);
    }

    [Fact]
    public void WalkingAwayHidesEveryDriveAndBikeButton()
    {
        UnityEngine.UI.Image[] buttons = { T.Drive, T.WalkFromDrive, T.Drive_its, T.bike_in_btn, T.bike_out_btn };
        foreach (UnityEngine.UI.Image button in buttons)
            button.gameObject.SetActive(true);
        Press("hideDriveButton");
        Assert.All(buttons, button => Assert.False(button.gameObject.activeSelf));
    }

    [Fact]
    public void RespawnTheWalker()
    {
        // A Vector3 value is passed as the method's one argument.
        Press("spawnWalkerAtPoint", new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 2, 3), Dogs.germanshepherds.transform.position);
    }

    [Theory]
    [InlineData("duyoff")]
    [InlineData("laser")]
    public void TheDummyFallsAfterTwoSecondsAndGoesFiveAfterThat(string button)
    {
        GameObject dummy = T.dummy_obj = T.reddummy;
        Press(button);
        // The clock reaches 1.5, 2, 6.5 and 7 seconds: gravity is still off at 1.5 and on at 2,
        // and the dummy still exists at 6.5 but is destroyed by 7.
        Engine.Advance(1.5f);
        Assert.False(dummy.GetComponent<Rigidbody>().useGravity);
        Engine.Advance(0.5f);
        Assert.True(dummy.GetComponent<Rigidbody>().useGravity);
        Engine.Advance(4.5f);
        Assert.True(dummy);
        Engine.Advance(0.5f);
        Assert.False(dummy);
    }

    [Fact]
    public void ArrowIsLeftAloneOnTheLastQuestAndStaysOnTargetOffACarMission()
    {
        GameObject car = GameObject.Find("parked car");
        arrow arrow = car.transform.Find("ArrowObject").GetComponent<arrow>();
        Quests.lastQuest = true;
        Press("showDriveButton", car);
        Press("sitInVehicle");
        Assert.False(arrow.gameObject.activeSelf);
        Assert.Null(arrow.target);
        // Off a car mission, the arrow's target is expected to stay on TargetPoint past one
        // second, whereas on a car mission it switches at 0.5.
        Quests.lastQuest = false;
        Quests.carMission = false;
        Press("sitInVehicle");
        Engine.Advance(1);
        Assert.Equal(Quests.TargetPoint.transform, arrow.target);
    }
}
