/*
 * Drives the on-screen gamepad that DZVirtGamePad.inst exposes, using touches given in screen
 * pixels on the 1280 by 720 screen, and checks how its joystick, touch pad, buttons and the mouse
 * turn input into axes and button events. A finger is expected to take the joystick or the pad
 * only when it lands inside it; otherwise the keys or the mouse give the value. Button events are
 * read from what the delegates print during each frame.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ControlsTests : Play
{
    /// <summary>
    /// Both helpers read from the gamepad singleton, so they are only valid once a battle is
    /// running.
    /// </summary>
    static UIJoistick Stick => DZVirtGamePad.inst.GetJStick();
    static UITouchPad Pad => DZVirtGamePad.inst.GetTPad();

    [Fact]
    public void The_joystick_follows_a_finger_that_starts_in_its_circle_and_ignores_one_already_down()
    {
        // Finger 0 goes down before the battle exists, so the joystick is expected to ignore it.
        Do("touch 0 640 600");
        Battle();
        Assert.Contains("joystick: H=0.00 V=0.00", Out("run 0.1", "show"));
        // An offset of (60, -60) from a stick centred near (160, 160) reads as H 0.75 and V -0.75.
        Assert.Contains("joystick: H=0.75 V=-0.75", Out("touch 1 220 100", "run 0.02", "show"));
    }

    [Fact]
    public void The_joystick_has_a_dead_zone_scales_clamps_keeps_a_finger_that_leaves_and_falls_back_to_the_keys()
    {
        Battle("axis Horizontal 0.3");
        Do("touch 1 180 160", "run 0.02");
        // Twenty pixels off centre falls in the dead zone, so the keyboard's 0.3 comes through.
        Assert.Equal(0.3f, Stick.GetHAxis());
        Do("touch 1 220 160", "run 0.02");
        // Sixty pixels read as 0.75, the same scale as the first test.
        Assert.Equal(0.75f, Stick.GetHAxis(), 3);
        Do("touch 1 260 160", "run 0.02");
        // One hundred pixels would exceed 1, so the value is clamped to 1.
        Assert.Equal(1, Stick.GetHAxis());
        Do("touch 1 160 -600", "run 0.02");
        // A finger dragged far off the bottom of the screen still drives the stick, clamped to -1.
        Assert.Equal(-1, Stick.GetVAxis());
        Do("lift 1", "run 0.02");
        Assert.Equal(0.3f, Stick.GetHAxis());
        // Once the finger lifts, H falls back to the key's 0.3 and V to 0.
        Assert.Equal(0, Stick.GetVAxis());
    }

    [Fact]
    public void A_finger_dragged_on_the_touch_pad_orbits_the_camera_and_the_turret_follows()
    {
        Battle();
        Transform cam = Camera.main.transform;
        // A 50-pixel drag to the right on the pad reads as H 10 and turns the camera 10 degrees.
        Assert.Contains("DebugJoyStick: V=0    H=10", Out("touch 2 900 300", "run 0.02", "touch 2 950 300", "run 0.02", "show"));
        Assert.Equal(10, Heading(cam), 1);
        Do("run 3");
        // After 3 s the turret is expected to have followed the camera to 8 to 12 degrees.
        Assert.InRange(Heading(Player.GetComponentInChildren<BashniaController>().transform), 8, 12);
    }

    [Fact]
    public void The_touch_pad_ignores_a_finger_outside_it_and_falls_back_to_the_mouse()
    {
        Battle("axis Mouse X 2");
        Do("touch 2 300 300", "run 0.02", "touch 2 350 300", "run 0.02");
        // x 300 lies outside the pad, so the drag is ignored and the mouse's 2 is read.
        Assert.Equal(2, Pad.GetHAxis());
        Do("touch 3 900 300", "run 0.02", "touch 3 900 250", "run 0.02");
        // Moving 50 pixels up the screen reads as V -10, the same 10 for every 50 pixels as the
        // horizontal drag.
        Assert.Equal(-10, Pad.GetVAxis(), 3);
        Do("lift 3", "run 0.02");
        Assert.Equal(2, Pad.GetHAxis());
    }

    [Fact]
    public void The_gamepad_buttons_call_the_delegates_that_are_set()
    {
        Battle();
        string events = Out("press Fire1", "run 0.02", "release Fire1", "press Fire2", "press Fire3", "run 0.02");
        Assert.Equal("gamepad: A down\ngamepad: A up\ngamepad: B\ngamepad: X\n", events);
        DZVirtGamePad.inst.aBtnDown = null;
        // With the A-down delegate cleared, pressing Fire1 is expected to print nothing rather
        // than fail.
        Assert.Equal("", Out("press Fire1", "run 0.02"));
    }

    [Fact]
    public void The_centre_image_sits_in_the_middle_of_the_screen()
    {
        Battle();
        Vector3 centre = GameObject.Find("Center").transform.position;
        // The centre image sits at half of 1280 by 720.
        Assert.Equal((640f, 360f), (centre.x, centre.y));
    }

    [Fact]
    public void A_left_click_raises_A_once_and_on_the_desktop_also_fires_and_the_wheel_is_X()
    {
        Battle();
        // Play clears UNITY_PLATFORM, so this boot is off the desktop: the click raises A once,
        // while the wheel raises nothing and no shell is fired.
        Assert.Equal("gamepad: A down\n", Out("mouse down 0", "scroll 1", "run 0.02"));
        Assert.Null(Object.FindObjectOfType<SnariadLife>());
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "WindowsEditor");
        // The platform is only read at boot, so the game is booted again after the variable is
        // set.
        Start.Boot();
        Battle();
        Assert.Equal("gamepad: A down\n", Out("mouse down 0", "run 0.02"));
        Assert.NotNull(Object.FindObjectOfType<SnariadLife>());
        // On the desktop, releasing the button raises A up and a wheel turn raises X.
        Assert.Equal("gamepad: A up\ngamepad: X\n", Out("mouse up 0", "scroll -1", "run 0.02"));
    }
}
