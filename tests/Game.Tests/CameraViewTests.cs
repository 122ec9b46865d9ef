// Camera helpers and debug views: follow, look and zoom; the GUI overlays draw what their code states.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraViewTests : GameTest
{
    [Fact]
    public void CameraHelpersFollowLookAndZoom()
    {
        var target = new GameObject("Target").transform;
        target.position = new Vector3(10, 0, 0);
        target.eulerAngles = new Vector3(0, 90, 0);
        var follow = Make<FancyFollow>();
        follow.target = target;
        var look = Make<FancyMouseLook>();
        var rig = new GameObject("Rig").transform;
        rig.position = new Vector3(0, 0, 5);
        var zoom = Make<FancyZoom>();
        zoom.transform.parent = rig;
        zoom.transform.localPosition = Vector3.zero;
        zoom.zoomIn = new Vector3(0, 0, 1);
        zoom.zoomOut = new Vector3(0, 0, -5);
        zoom.sensitivity = 2f;
        // All three mouse axes are held for one 0.1 s frame, so look, follow and zoom each move in
        // that same frame.
        StandIn.Axis("Mouse X", 1f);
        StandIn.Axis("Mouse Y", 1f);
        StandIn.Axis("Mouse ScrollWheel", 0.1f);
        StandIn.Frame(0.1f);

        // Follow covers a tenth of the way from the origin to the target at x 10 in the 0.1 s
        // frame, which gives x 1.
        Assert.Equal(new Vector3(1, 0, 0), follow.transform.position);
        Assert.Equal(8.3f, follow.transform.eulerAngles.y, 1);   // normalised lerp a tenth of the way to 90
        // One unit of Mouse Y pitches the look by -10 degrees, read back as 350, and one unit of
        // Mouse X yaws it by 10.
        Assert.Equal(350f, look.transform.eulerAngles.x, 3);
        Assert.Equal(10f, look.transform.eulerAngles.y, 3);
        Assert.Equal(0.4f, zoom.transform.localPosition.z, 5);   // sensitivity 2 squared times 0.1
        // Scrolling back by the same 0.1 takes away the 0.4, so zoom returns exactly to the rig's
        // origin, and holding the wheel at zero leaves it there.
        StandIn.Axis("Mouse ScrollWheel", -0.1f);
        StandIn.Frame(0.1f);
        Assert.Equal(Vector3.zero, zoom.transform.localPosition);
        StandIn.Axis("Mouse ScrollWheel", 0f);
        StandIn.Frame(0.1f);
        Assert.Equal(Vector3.zero, zoom.transform.localPosition);

        // follow_new gets 4 s to settle and is expected to end near (0, 3, 0), facing the target
        // at (10, 0, 0).
        var cam = Make<follow_new>();
        cam.target = target;
        StandIn.Run(4f);
        Assert.Equal(0f, Vector3.Distance(new Vector3(0, 3, 0), cam.transform.position), 1);
        Assert.Equal(0f, Vector3.Distance(Vector3.Normalize(target.position - cam.transform.position), cam.transform.forward), 3);
    }

    [Fact]
    public void DebugViewsDrawMarkerHealthBarAimBoxAndSystemInfo()
    {
        var camera = Make<Camera>("Cam", "MainCamera");
        var enemy = Make<HealthController>("Enemy");
        enemy.transform.position = new Vector3(0, 0, 20);
        enemy.health = 50;
        var health = Make<HealthScript>();
        health.transform.position = enemy.transform.position;
        health.setHealth(0.5f);
        // While the game-over flag is set, no overlay draws anything in that frame.
        Constants.isGameOver = true;
        StandIn.Frame();
        Assert.Empty(GUI.drawn);

        Constants.isGameOver = false;
        var marker = Make<ExampleGui>();
        marker.camera = camera;
        marker.target = enemy.transform;
        marker.aTexture = Resources.Load<Texture2D>("Marker");
        marker.width = marker.height = 20;
        var aim = Make<RectScript>();
        aim.width = aim.height = 100;
        aim.cubePos = enemy.gameObject;
        Make<ZZSystemInfo>();
        StandIn.Frame();
        var textures = GUI.drawn.Where(d => d.call == "DrawTexture").Select(d => d.position).ToList();
        // The enemy at (0, 0, 20) lies straight ahead of the camera and so lands at the screen
        // centre (640, 360); the second texture is half as wide as the first, 14 against 28,
        // matching the health of 0.5.
        Assert.Equal(new Rect(640, 360, 28, 8), textures[0]);
        Assert.Equal(new Rect(640, 362, 14, 4), textures[1]);
        // The marker is centred on the enemy: x 630 is 640 less half of its 20 px width.
        Assert.Equal(new Rect(630, 360, 20.2f, 20.2f), textures[2]);
        Assert.Equal("Box In Rect", GUI.drawn.Single(d => d.call == "Box").text);
        var info = GUI.drawn.Single(d => d.call == "TextArea");
        // The info area is the screen less a 10 px margin on each side, consistent with the 640 by
        // 360 centre: 1280 by 720 gives 1260 by 700.
        Assert.Equal(new Rect(10, 10, 1260, 700), info.position);
        Assert.Contains("deviceModel:" + SystemInfo.deviceModel, info.text);

        StandIn.Run(1f);
        // After 1 s the last marker drawn stays between 20 and 30.2 wide.
        Assert.InRange(GUI.drawn.Where(d => d.call == "DrawTexture").Last().position.width, 20f, 30.2f);
        // Moving the enemy off to x 50 and zeroing its health disables the marker, and the box
        // shows its title text.
        enemy.transform.position = new Vector3(50, 0, 20);
        enemy.health = 0;
        StandIn.Frame();
        Assert.False(marker.enabled);
        Assert.Equal("This is a title", GUI.drawn.Single(d => d.call == "Box").text);
    }

    [Fact]
    public void SpaceSavesNumberedScreenshots()
    {
        Make<ScreenshotScript>();
        // Each Space press saves a new file under the persistent data path, numbered from 0
        // upwards.
        Key(KeyCode.Space);
        Key(KeyCode.Space);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screenshot0.png")));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screenshot1.png")));
    }
}
