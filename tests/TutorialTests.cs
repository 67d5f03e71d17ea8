/*
 * Plays the tutorial scene: NextClick advances one tip at a time until Finish replaces Next, and
 * the private timeCount, read by reflection, holds at 250 until FinishClick starts it counting
 * down. The second test checks that the practice truck spawns at startPosition and that the camera
 * keeps a fixed offset from the truck's focus.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void StepsRunInOrderAndFinishStartsTheCountdown()
    {
        Load(7);
        PlayTutorial tutorial = Find("tutorial").GetComponent<PlayTutorial>();
        string[] tips = { "throttleTip", "brakeTip", "gearTip", "steeringTip" };
        for (int step = 0; step < 4; step++)
        {
            if (step > 0) tutorial.NextClick();
            // Array.Find returns the first tip shown, so this proves the current tip is shown and
            // no earlier one remains.
            Assert.Equal(tips[step], System.Array.Find(tips, Shown));
            Assert.StartsWith(new[] { "Throttle:", "Brake:", "GearBox:", "Steering Wheel:" }[step], TextOf("txtTutorial"));
        }
        Assert.False(Shown("btnNext"));
        Assert.True(Shown("btnFinish"));

        FieldInfo timeCount = typeof(PlayTutorial).GetField("timeCount", BindingFlags.Instance | BindingFlags.NonPublic);
        Frames(1);
        // A full second of frames before Finish still leaves it at 250.
        Assert.Equal(250f, timeCount.GetValue(tutorial));
        tutorial.FinishClick();
        Assert.False(Shown("dialog") || Shown("steeringTip"));
        Frames(1);
        Assert.Equal(249f, (float)timeCount.GetValue(tutorial), 3);
        Tap(tutorial.btnExit);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ThePracticeTruckSpawnsAtTheStartAndTheCameraFollowsItsFocus()
    {
        Load(7);
        Frames(0.1f);
        GameObject truck = Find("truck(Clone)");
        Assert.Equal(Find("startPosition").transform.position, truck.transform.position);
        Canvas.Throttle();
        Frames(1);
        Vector3 focus = truck.transform.FindChild("focus").position;
        Assert.True(truck.transform.position.z > Find("startPosition").transform.position.z);
        // The camera is expected 3 units up and 8 behind the focus along z.
        Assert.Equal(focus + new Vector3(0, 3, -8), Find("camera").transform.position);
    }
}
