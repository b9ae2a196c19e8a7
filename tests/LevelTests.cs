/*
 * Plays the level scene through the start's command runner. Each test loads a level from the menu
 * with PlayLevel, drives it with typed key presses, clicks, zone entries and waits, then reads
 * back components and saved preferences. Parking fills a slider, completes a stop, boards or drops
 * passengers and finally completes the level, while the countdown fails the level if it runs out.
 * GameTest clears saved preferences and captures console output before each test, so Count and the
 * output checks see only that test's lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void SetUpTurnsOnTheSavedLevelAndItsTimer()
    {
        // Saved progress 5 brings up Passengers5 and Stops5 only. PlayLevel has already waited one
        // second, so the timer sits just under its start.
        PlayLevel(5);
        Assert.True(Find("Passengers5").activeSelf);
        Assert.True(Find("Stops5").activeSelf);
        Assert.False(Find("Stops1").activeSelf);
        Assert.InRange(Get<manager>("GameManager").timerVal, 198, 200);
        Assert.False(Find("Tutorial").activeSelf);
        // The passenger count is printed to the console, which the base class captures.
        Assert.Contains("there are 4 passengers to pickUP and drop", output.ToString());
    }

    [Fact]
    public void TheTutorialShowsOnLevelOneUntilItIsSaved()
    {
        PlayLevel(1);
        Assert.True(Find("Tutorial").activeSelf);
        Assert.True(Find("TutorialArrow2").activeSelf);

        PlayerPrefs.SetInt("Tutorial", 1);
        PlayLevel(1);
        Assert.False(Find("Tutorial").activeSelf);
    }

    [Fact]
    public void DrivingFromKeysOrTouch()
    {
        PlayLevel(2);
        // Half throttle puts 200 on the rear wheels only. Full left steer turns only the front
        // wheels, to -30, and the front wheel mesh copies that angle.
        Run("axis Vertical 0.5", "axis Horizontal -1");
        Assert.Equal(200, Get<WheelCollider>("RearLeftWheel").motorTorque);
        Assert.Equal(0, Get<WheelCollider>("FrontLeftWheel").motorTorque);
        Assert.Equal(-30, Get<WheelCollider>("FrontRightWheel").steerAngle);
        Assert.Equal(0, Get<WheelCollider>("RearRightWheel").steerAngle);
        Assert.Equal(-30, Find("FrontRightWheelMesh").transform.rotation.eulerAngles.y);

        // With the keys released, the touch race button gives the full 400 and the steering wheel
        // value 0.6 steers the front wheels to 6. Pressing race also lights the forward lights and
        // raises the engine pitch above 1.
        Run("axis Vertical 0", "axis Horizontal 0", "click RaceBtnDown", "wheel 0.6");
        Assert.Equal(400, Get<WheelCollider>("RearRightWheel").motorTorque, 3);
        Assert.Equal(6, Get<WheelCollider>("FrontLeftWheel").steerAngle, 3);
        Assert.True(Find("ForwardLights").activeSelf);
        Assert.True(Get<AudioSource>("Bus").pitch > 1);

        // Releasing race returns torque and pitch to rest. The brake button holds 6000000 on the
        // wheels and the brake lights until it is released.
        Run("click RaceBtnUp", "click BrakeBtnDown");
        Assert.Equal(0, Get<WheelCollider>("RearRightWheel").motorTorque);
        Assert.Equal(1, Get<AudioSource>("Bus").pitch);
        Assert.Equal(6000000, Get<WheelCollider>("FrontLeftWheel").brakeTorque);
        Assert.True(Find("BrakeLights").activeSelf);
        Run("click BrakeBtnUp");
        Assert.Equal(0, Get<WheelCollider>("FrontLeftWheel").brakeTorque);
        Assert.False(Find("BrakeLights").activeSelf);
    }

    [Fact]
    public void GearSwapsDirectionAndCamViewsSwapsCameras()
    {
        PlayLevel(2);
        // Each gear click flips between R and D, moving the button to -20 or 20. The race button
        // then drives with the gear's sign, so R gives -400 and the reverse lights.
        Run("click GearBtn", "click RaceBtnDown");
        Assert.Equal("R", Get<Image>("GearBtn").sprite.name);
        Assert.Equal(-20, Get<RectTransform>("GearBtn").anchoredPosition.y);
        Assert.Equal(-400, Get<WheelCollider>("RearLeftWheel").motorTorque, 3);
        Assert.True(Find("ReverseLights").activeSelf);
        Assert.False(Find("ForwardLights").activeSelf);
        Run("click GearBtn", "click RaceBtnDown");
        Assert.Equal("D", Get<Image>("GearBtn").sprite.name);
        Assert.Equal(20, Get<RectTransform>("GearBtn").anchoredPosition.y);
        Assert.Equal(400, Get<WheelCollider>("RearLeftWheel").motorTorque, 3);

        // CamViews toggles between the main and inner cameras, and the Board shows only in the
        // inner view.
        Run("click CamViews");
        Assert.True(Get<Camera>("InnerViewCam").enabled);
        Assert.False(Get<Camera>("MainCam").enabled);
        Assert.True(Find("Board").activeSelf);
        Run("click CamViews");
        Assert.False(Get<Camera>("InnerViewCam").enabled);
        Assert.True(Get<Camera>("MainCam").enabled);
        Assert.False(Find("Board").activeSelf);
    }

    [Fact]
    public void DoorsOpenAndCloseFromKeysAndButtons()
    {
        PlayLevel(2);
        Run("key O");
        Assert.Equal("played open", Get<Animation>("Bus").ToString());
        Run("key C");
        Assert.Equal("played close", Get<Animation>("Bus").ToString());
        Run("click OpenDoor");
        Assert.Equal("played open", Get<Animation>("Bus").ToString());
        Run("click CloseDoor");
        Assert.Equal("played close", Get<Animation>("Bus").ToString());
    }

    [Fact]
    public void ParkingCompletesAStopThenGivesTheControlsBack()
    {
        PlayLevel(2);
        // Three seconds into the front zone the slider shows, but the fill is only about a tenth
        // and parkTbus is still 0. Another 0.4 seconds completes the stop.
        Run("enter Pickup2.Trigger", "enter Pickup2.Front", "wait 3");
        Assert.True(Find("ParkSlider").activeSelf);
        Assert.InRange(Get<Image>("ParkFill").fillAmount, 0.05f, 0.15f);
        Assert.Equal(0, Get<Buscontrol>("Bus").parkTbus);

        // Completion locks the bus: controls and steering wheel hidden, full brake torque, the bus
        // camera instead of the main one, doors open and the matching drop-off shown.
        Run("wait 0.4");
        Assert.Equal(1, Get<Buscontrol>("Bus").parkTbus);
        Assert.False(Find("Controls").activeSelf);
        Assert.False(Get<Image>("SteeringWheel").enabled);
        Assert.Equal(6000000, Get<WheelCollider>("RearLeftWheel").brakeTorque);
        Assert.True(Get<Camera>("BusCamera").enabled);
        Assert.False(Get<Camera>("MainCam").enabled);
        Assert.Equal("played open", Get<Animation>("Bus").ToString());
        Assert.True(Find("Dropoff2").activeSelf);
        Assert.NotNull(Find("Pickup2.Trigger"));
        // A second later the pickup's trigger is gone, which leaves Front as the first child under
        // Stops2.
        Run("wait 1");
        Assert.Null(Find("Pickup2.Trigger"));
        Assert.Equal("Pickup2.Front", Find("Stops2").transform.GetChild(0).GetChild(0).name);

        // About four seconds after completion, the controls, camera, doors and brakes are all
        // given back.
        Run("wait 3");
        Assert.True(Find("Controls").activeSelf);
        Assert.True(Get<Image>("SteeringWheel").enabled);
        Assert.True(Get<Camera>("MainCam").enabled);
        Assert.False(Get<Camera>("BusCamera").enabled);
        Assert.Equal("played close", Get<Animation>("Bus").ToString());
        Assert.Equal(0, Get<WheelCollider>("RearLeftWheel").brakeTorque);
    }

    [Theory]
    [InlineData("enter Pickup2.Left", "exit Pickup2.Left")]
    [InlineData("enter Pickup2.Backward", "exit Pickup2.Backward")]
    [InlineData("exit Pickup2.Trigger", "enter Pickup2.Trigger")]
    [InlineData("exit Pickup2.Front", "enter Pickup2.Front")]
    public void ABoundaryZoneOrLeavingTheStopHidesAndResetsTheSlider(string leave, string comeBack)
    {
        // Two seconds in, leaving the trigger or front zone, or touching the Left or Backward
        // zone, hides the slider. After coming back, 2 + 3 = 5 seconds would be past the 3.4 a
        // stop needs. parkTbus still reads 0, so progress restarted from zero.
        PlayLevel(2);
        Run("enter Pickup2.Trigger", "enter Pickup2.Front", "wait 2", leave);
        Assert.False(Find("ParkSlider").activeSelf);
        Run("wait 3", comeBack, "wait 3");
        Assert.True(Find("ParkSlider").activeSelf);
        Assert.Equal(0, Get<Buscontrol>("Bus").parkTbus);
    }

    [Fact]
    public void TheFirstStopBoardsThePassengersAndTheNextDropsThem()
    {
        PlayLevel(1);
        GameObject passenger = Find("Passenger1.2");
        Transform bus = Find("Bus").transform;
        // Park waits 3.5 seconds, just past completion, so boarding starts from here.
        Park("Pickup1");
        Vector3 start = passenger.transform.position;
        // In one second the passenger covers about 1.5 units. After four seconds it has reached
        // the bus, become its child and stopped walking.
        Run("wait 1");
        Assert.InRange(Vector3.Distance(start, passenger.transform.position), 1.4f, 1.6f);
        Run("wait 3");
        Assert.Same(bus, passenger.transform.parent);
        Assert.Equal(0, Vector3.Distance(bus.position, passenger.transform.position), 2);
        Assert.False(Get<PickUpPasngr>("Passenger1.2").walk);

        // Parking at the drop-off unparents the passenger at once. Four seconds later it stands
        // still, 3 units along x from the bus.
        Park("Dropoff1");
        Assert.Null(passenger.transform.parent);
        Run("wait 4");
        Assert.False(Get<PickUpPasngr>("Passenger1.2").walk);
        Vector3 offset = passenger.transform.position - bus.position;
        Assert.Equal(new Vector3(3, 0, 0).ToString(), offset.ToString());
        // After entering a stop zone, the passenger no longer keeps that offset from the bus.
        Run("enter Pickup1.Front");
        Assert.NotEqual(bus.position.ToString(), (passenger.transform.position - offset).ToString());
    }

    [Fact]
    public void DroppingThePassengersOffCompletesTheLevelAndOpensTheNext()
    {
        PlayLevel(1);
        // The pickup needs its four seconds of boarding first. The level completes only after the
        // drop-off's four seconds have run.
        Park("Pickup1");
        Run("wait 4");
        Park("Dropoff1");
        Assert.False(Find("LevelComplete").activeSelf);
        Run("wait 4");
        Assert.True(Find("LevelComplete").activeSelf);
        // Finishing level 1 saves 2 as the progress and marks the tutorial as seen.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelComp", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial", 0));
        // Level 1's timer runs out about 120 seconds after the click, so 130 seconds shows that
        // completion stops the countdown.
        Run("wait 130");
        Assert.False(Find("LevelFail").activeSelf);

        // Next level loads level 2 without the tutorial. The menu then opens Level2 but not
        // Level3.
        Run("click NextLevel", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("LoadLevel", 0));
        Assert.True(Find("Stops2").activeSelf);
        Assert.False(Find("Tutorial").activeSelf);
        Run("click Pause", "click MainMenu");
        Assert.True(Find("Level2").activeSelf);
        Assert.False(Find("Level3").activeSelf);
    }

    [Fact]
    public void CompletingALevelNeverLowersTheSavedProgress()
    {
        // Completing level 3 while 5 is saved keeps the 5. The tutorial flag stays unset and reads
        // as 0.
        PlayLevel(5);
        PlayerPrefs.SetInt("LoadLevel", 3);
        Get<manager>("GameManager").LevelComplete();
        Assert.Equal(5, PlayerPrefs.GetInt("LevelComp", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", 0));
    }

    [Fact]
    public void TheTimerCountsDownThenFailsTheLevelOnce()
    {
        PlayLevel(1);
        // After PlayLevel's one second the timer shows 118. The 118.9 and 0.2 second waits fall on
        // either side of the moment it runs out.
        Assert.Equal("118", Get<Text>("Timer").text);
        Run("wait 118.9");
        Assert.False(Find("LevelFail").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("LevelFail").activeSelf);
        Assert.True(Time.timeScale < 0.001f);
        // Five more seconds still show one failure dialogue and one interstitial, so running out
        // is handled once.
        Run("wait 5");
        Assert.Equal(1, Count("Mission Failed Dialogue!!!"));
        Assert.Equal(1, Count("[Heyzap shows an interstitial for default]"));
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        PlayLevel(3);
        // Escape toggles pause: it hides the controls, nearly stops time and shows one
        // interstitial. A second Escape restores them.
        Run("key Escape");
        Assert.True(Find("PauseDialog").activeSelf);
        Assert.False(Find("Controls").activeSelf);
        Assert.True(Time.timeScale < 0.001f);
        Assert.Equal(1, Count("[Heyzap shows an interstitial for default]"));
        Run("key Escape");
        Assert.False(Find("PauseDialog").activeSelf);
        Assert.True(Find("Controls").activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Restart brings level 3 back to 160. Before that, 160 minus PlayLevel's second and the 10
        // seconds waited gives about 149, because paused time barely counts.
        Run("click Pause", "click Resume", "wait 10");
        Assert.Equal(1, Time.timeScale);
        Assert.InRange(Get<manager>("GameManager").timerVal, 148, 150);
        Run("click Pause", "click Restart", "wait 0.1");
        Assert.InRange(Get<manager>("GameManager").timerVal, 159, 160);
        Assert.Equal(1, Time.timeScale);
        Run("click Pause", "click MainMenu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);

        PlayLevel(3);
        // After 160 seconds the level fails, and two Escapes do not resume it, so time stays
        // stopped.
        Run("wait 160", "key Escape", "key Escape");
        Assert.True(Find("LevelFail").activeSelf);
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void TheTutorialPromptsTheRaceButtonThenTheBrake()
    {
        PlayLevel(1);
        // Help text shows for about two seconds, then the race prompt stays until the race button
        // is pressed.
        Assert.True(Find("HelpText").activeSelf);
        Run("wait 2.1");
        Assert.False(Find("HelpText").activeSelf);
        Assert.True(Find("RacePrompt").activeSelf);
        Run("click RaceBtnDown");
        Assert.False(Find("RacePrompt").activeSelf);

        // Waiting in the brake zone brings the brake prompt and hides the arrow and map text.
        // Braking clears it at normal time, and the map text appears ten seconds later for about
        // four seconds.
        Run("enter BrakeZone", "wait 30");
        Assert.True(Find("BrakePrompt").activeSelf);
        Assert.False(Find("TutorialArrow1").activeSelf);
        Assert.False(Find("UseMapText").activeSelf);
        Run("click BrakeBtnDown");
        Assert.False(Find("BrakePrompt").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Run("wait 9.9");
        Assert.False(Find("UseMapText").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("UseMapText").activeSelf);
        Run("wait 4");
        Assert.False(Find("UseMapText").activeSelf);

        // A second visit to the brake zone prompts nothing.
        Run("enter BrakeZone");
        Assert.False(Find("BrakePrompt").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ThePointerFacesItsTarget()
    {
        PlayLevel(2);
        // The pointer's yaw turns to 180 on entering Pickup1's trigger and back to 0 on its
        // Backward zone.
        Run("enter Pickup1.Trigger");
        Assert.Equal(180, Find("Pointer").transform.rotation.eulerAngles.y, 2);
        Run("enter Pickup1.Backward");
        Assert.Equal(0, Find("Pointer").transform.rotation.eulerAngles.y, 2);
    }
}
