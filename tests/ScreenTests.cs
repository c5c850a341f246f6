/*
 * Checks the screens around play: the language screen, the tutorial and the level select. Each
 * test begins with a LocalizationManager. The tutorial and level select tests load scenes by build
 * index and build the drone and result window through Level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using Xunit;

public class ScreenTests : SceneTest
{
    public ScreenTests() => Level.Make("Localization").AddComponent<LocalizationManager>();

    [Fact]
    public void TheLanguageScreenOpensInSpanishAndItsButtonsSwitchTheWord()
    {
        Level.Make("Screen").AddComponent<GUITest>();
        Host.Frames();
        // The single label starts as Hola, centred on the screen width; clicks at (50, 170) and
        // (50, 40) switch it to Bonjour and Hello, with two frames for each.
        var label = Host.labels.Single();
        Assert.Equal("Hola", label.text);
        Assert.Equal(Screen.width / 2f, label.rect.x + label.rect.width / 2f);
        Host.click = new Vector2(50f, 170f);
        Host.Frames(2);
        Assert.Equal("Bonjour", Host.labels.Single().text);
        Host.click = new Vector2(50f, 40f);
        Host.Frames(2);
        Assert.Equal("Hello", Host.labels.Single().text);
    }

    Tutorial MakeTutorial(params GameObject[] objects)
    {
        var panel = Level.Make("Tutorial");
        panel.AddComponent<RectTransform>();
        Level.Make("Text", "Untagged", panel).AddComponent<Text>();
        var tutorial = panel.AddComponent<Tutorial>();
        tutorial.objects = objects;
        tutorial.tutorStrings = new[] { "TutorFly", "TutorCargo" };
        return tutorial;
    }

    [Fact]
    public void TheTutorialWalksItsObjectsOnceThenGivesTheDroneBack()
    {
        SceneManager.LoadScene(3);
        var level = new Level();
        var camera = Level.Make("Camera", "MainCamera");
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<Camera2DFollow>();
        var tutorial = MakeTutorial(null, level.cargo.gameObject);
        var text = tutorial.GetComponentInChildren<Text>();
        Host.axes["Vertical"] = 1f;
        Host.Frames(5);
        // While the tutorial runs, held up input leaves the drone disabled and in place, and the
        // camera follow stays off.
        Assert.False(level.drone.enabled || follow.enabled);
        Assert.Equal(0f, level.drone.transform.position.y);
        Assert.Equal("Hold up to fly", text.text);
        // Vectors are compared as strings, so only their printed form must match.
        Assert.Equal(new Vector3(0f, 1f, -4f).ToString(), camera.transform.position.ToString());
        Assert.Equal(new Vector3(640f, 432f, 4f).ToString(), tutorial.transform.position.ToString());

        tutorial.Next();
        Host.Frames();
        Assert.Equal("Set the cargo down here", text.text);
        // The second step, whose object is the cargo, moves the camera to (0, -1, -4).
        Assert.Equal(new Vector3(0f, -1f, -4f).ToString(), camera.transform.position.ToString());
        tutorial.Next();
        // The last Next returns control, hides the panel and stores False under the Level1 key. A
        // second tutorial in this scene then hides itself, as does one in scene 4 with Tutor off.
        Assert.True(level.drone.enabled && follow.enabled);
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.Equal("False", PlayerPrefs.GetString("Level1_TutorEnabled"));

        var again = MakeTutorial(null, null);
        Host.Frames();
        Assert.False(again.gameObject.activeSelf);
        Assert.True(level.drone.enabled);
        SceneManager.LoadScene(4);
        PlayerData.Instance.Tutor = false;
        var drone = new Level().drone;
        var off = MakeTutorial(null, null);
        Host.Frames();
        Assert.False(off.gameObject.activeSelf);
        Assert.True(drone.enabled);
    }

    [Fact]
    public void LevelButtonsLoadTheirLevelsAndLightTheStarsEarned()
    {
        SceneManager.LoadScene(3);
        var level = new Level();
        Host.Frames();
        level.window.Show(50);
        SceneManager.LoadScene(1);
        var select = Level.Make("LevelSelect");
        var buttons = Enumerable.Range(0, 2).Select(i =>
        {
            var button = Level.Make("Button", "Untagged", select).AddComponent<lvlButton>();
            button.starImages = Enumerable.Range(0, 3).Select(s => Level.Make("Star").AddComponent<Image>()).ToArray();
            return button;
        }).ToArray();
        select.AddComponent<LevelSelect>();
        Host.Frames();
        // After scene 3 ends with 50, the first button lights two of three stars and the second
        // none; the second button loads build index 4.
        Assert.Equal(new[] { true, true, false }, buttons[0].starImages.Select(s => s.enabled));
        Assert.All(buttons[1].starImages, s => Assert.False(s.enabled));
        buttons[1].LoadLevel();
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }
}
