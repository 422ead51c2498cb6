/*
 * Drives the scene-free components one frame or contact at a time through Host, much as the engine
 * would, and checks their state after each step. Each fact builds its own objects, wires the
 * public fields the component reads, then runs one Host.Frame so start-up code runs before any
 * input arrives. The GameTest constructor resets the shared engine and game state, so facts don't
 * leak state into one another.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs that need no whole scene, driven by frames and contacts as the engine drives them.
public class PartTests : GameTest
{
    [Fact]
    public void CraneArmTurnsTheBodyAndRunsTheHookWithinItsLimitsWhileHeld()
    {
        CraneArmControl arm = new GameObject("Crane").AddComponent<CraneArmControl>();
        arm.body = new GameObject("Body").transform;
        arm.hook = new GameObject("Hook").transform;
        arm.smallArmCraneSound = new GameObject("Arm sound");
        AudioSource sound = arm.smallArmCraneSound.AddComponent<AudioSource>();
        // The sound starts disabled, so the later assertions show that pressing turns it on and
        // releasing turns it off.
        sound.enabled = false;
        Host.Frame();

        arm.OnPointerDownLeft();
        Host.Frames(10);
        // Ten held frames reach -4 degrees, so the body turns 0.4 degrees a frame. Five frames the
        // other way undo half of that, to -2.
        Assert.Equal(-4.0f, arm.body.localEulerAngles.y, 3);
        Assert.True(sound.enabled);
        arm.OnPointerUpLeft();
        Assert.False(sound.enabled);
        arm.OnPointerDownRight();
        Host.Frames(5);
        arm.OnPointerUpRight();
        Assert.Equal(-2.0f, arm.body.localEulerAngles.y, 3);

        // The hook is placed just inside each end of its travel. After five held frames it is
        // expected at 95.05 and 4.95, just past each end, and no further.
        arm.hook.position = new Vector3(0, 0, 94.99f);
        arm.OnPointerDownZForward();
        Host.Frames(5);
        arm.OnPointerUpZForward();
        Assert.Equal(95.05f, arm.hook.position.z, 3);
        arm.hook.position = new Vector3(0, 0, 5.01f);
        arm.OnPointerDownZBack();
        Host.Frames(5);
        Assert.Equal(4.95f, arm.hook.position.z, 3);
    }

    [Fact]
    public void HookJoinsOneTaggedObjectAtATimeAndDetachReleasesIt()
    {
        GameObject hook = new GameObject("Hook");
        Rigidbody hookBody = hook.AddComponent<Rigidbody>();
        Connectable connectable = hook.AddComponent<Connectable>();
        connectable.connectedTag = "Connect";
        connectable.connectedFX = hook.AddComponent<AudioSource>();
        GameObject house = new GameObject("House") { tag = "Connect" };
        GameObject post = new GameObject("Post");
        house.AddComponent<Rigidbody>();
        Host.Frame();

        // The post has no "Connect" tag, so touching it must leave it without a joint.
        Host.Touch(hook, post);
        Assert.Null(post.GetComponent<CharacterJoint>());
        connectable.Detach();
        Host.Frame();
        // A repeated contact with the same house must not add a second joint or play the sound
        // again.
        Host.Touch(hook, house);
        Host.Touch(hook, house);
        Assert.Single(Object.FindObjectsOfType(typeof(CharacterJoint)));
        Assert.Same(hookBody, house.GetComponent<CharacterJoint>().connectedBody);
        // Joining freezes the house's rotation, so it hangs from the joint without spinning.
        Assert.Equal(RigidbodyConstraints.FreezeRotation, house.GetComponent<Rigidbody>().constraints);
        Assert.Equal(1, connectable.connectedFX.plays);

        Host.Frame();
        // Right after Detach the joint still exists. It is gone only after the next frame, so code
        // that checks for it in the same frame still sees it.
        connectable.Detach();
        Assert.NotNull(house.GetComponent<CharacterJoint>());
        Host.Frame();
        Assert.Null(house.GetComponent<CharacterJoint>());
    }

    [Fact]
    public void CameraWidensWithSpeedCyclesItsViewsAndClosesInOnWhatBlocksTheView()
    {
        GameObject truck = new GameObject("Truck");
        Rigidbody body = truck.AddComponent<Rigidbody>();
        GameObject cameraObject = new GameObject("Camera");
        Camera camera = cameraObject.AddComponent<Camera>();
        FollowCamera follow = cameraObject.AddComponent<FollowCamera>();
        follow.Target = truck;
        follow.cameraSwitchView = new[] { new GameObject("View 1").transform };
        follow.cameraSwitchView[0].position = new Vector3(50, 0, 0);
        // Only layer 8 blocks the view, so the wall made later on that layer is the one the camera
        // reacts to.
        follow.lineOfSightMask = 1 << 8;
        Vector3 pivot = new Vector3(0, follow.height, 0);
        Host.Frame();
        Assert.Equal(60, camera.fieldOfView);
        // With no speed and no view chosen, the camera keeps 5 units from the pivot at height
        // "height" above the truck.
        Assert.Equal(5.0f, (cameraObject.transform.position - pivot).magnitude, 3);

        body.velocity = new Vector3(0, 0, 100);
        Host.Frame();
        // A speed of 100 gives 70 and a speed of 400 gives 90, not four times the rise, so the
        // widening has an upper bound.
        Assert.Equal(70, camera.fieldOfView);
        body.velocity = new Vector3(0, 0, 400);
        Host.Frame();
        Assert.Equal(90, camera.fieldOfView);

        follow.CameraSwitch();
        Host.Frame();
        Assert.Equal(50, cameraObject.transform.position.x);
        // With a single view, a second switch goes back to following the truck at the normal
        // distance.
        follow.CameraSwitch();
        Host.Frame();
        Assert.Equal(5.0f, (cameraObject.transform.position - pivot).magnitude, 3);

        GameObject wall = new GameObject("Wall") { layer = 8 };
        // The wall sits halfway along the 5-unit line of sight, 2.5 from the pivot. The camera
        // ends 2 from the pivot, half a unit nearer than the wall.
        wall.transform.position = (cameraObject.transform.position + pivot) * 0.5f;
        Host.Frame();
        Assert.Equal(2.0f, (cameraObject.transform.position - pivot).magnitude, 3);
    }

    [Fact]
    public void OnlyTheFirstLastingObjectSurvivesSceneLoads()
    {
        // Loading scene 1 creates a second "Music" object that also asks to last, which the first
        // one must outlast.
        Host.Scenes[1] = () => new GameObject("Music").AddComponent<DontDestroy>();
        GameObject first = new GameObject("Music");
        first.AddComponent<DontDestroy>();
        Host.Frame();

        Application.LoadLevel(1);
        Host.Frame();
        Assert.Same(first, Object.FindObjectsOfType(typeof(DontDestroy)).Cast<DontDestroy>().Single().gameObject);
    }

    [Fact]
    public void HouseSetDownOffTheFinishIsHiddenBehindTheFaderButNotOnTerrain()
    {
        GameObject screen = new GameObject("Fader");
        CanvasGroup overlay = screen.AddComponent<CanvasGroup>();
        screen.AddComponent<Fader>().overlay = overlay;
        GameObject roof = new GameObject("Roof");
        roof.AddComponent<DetachHomeCheck>();
        GameObject terrain = new GameObject("Terrain");
        terrain.AddComponent<DetachHomeCheck>();
        GameObject house = new GameObject("House") { tag = "Connect" };
        Host.Frame();

        // Setting the house on terrain must neither hide it nor darken the overlay.
        Host.Touch(house, terrain);
        Host.Frames(100);
        Assert.True(house.activeSelf);
        Assert.Equal(0, overlay.alpha);

        Host.Touch(house, roof);
        // After 74 frames the overlay is fully opaque while the house is still shown. Two frames
        // later the house is hidden behind it, and 60 more frames fade the overlay out again.
        Host.Frames(74);
        Assert.True(house.activeSelf);
        Assert.Equal(1, overlay.alpha);
        Host.Frames(2);
        Assert.False(house.activeSelf);
        Host.Frames(60);
        Assert.Equal(0, overlay.alpha);
    }
}
