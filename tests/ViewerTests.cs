/*
 * Drives the character viewer's GUIConrtol_note through its buttons after Scenes.Viewer builds the
 * viewer scene, checking window text, animation labels, controller swaps, camera moves, model
 * changes and shader changes. Open sets Application.systemLanguage only around the first frame and
 * then restores English, so the localized labels must be chosen at startup. Labels reads the text
 * of the active buttons in the animation grid, which holds 12 per page.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ViewerTests
{
    static GUIConrtol_note Open(SystemLanguage language = SystemLanguage.English)
    {
        // The language is reset after the first frame so a localized test cannot leak into the
        // tests that follow it.
        Application.systemLanguage = language;
        GUIConrtol_note viewer = Scenes.Viewer();
        Engine.Frame();
        Application.systemLanguage = SystemLanguage.English;
        return viewer;
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so the array holds only the
    /// buttons that are visible.
    /// </summary>
    static string[] Labels() => GameObject.Find("Window_AnimationSelect/gridLayout").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

    [Fact]
    public void OpensWithMeshInfoAndFirstPage()
    {
        GUIConrtol_note viewer = Open();
        Assert.Equal("Note_High\nVertices : 1200\nTriangles : 2000", Play.Text("Window_ModelInformation"));
        // Page numbers use three digits; 12 labels on page one and a single one on page two make
        // 13 clips.
        Assert.Equal("001 / 002", Play.Text("Window_AnimationSelect/pageNumber"));
        Assert.Equal(12, Labels().Length);
        Assert.Equal("Idle", Labels()[0]);
        // Every model starts with the "Viewer" animator controller.
        Assert.All(viewer.chrModel, m => Assert.Equal("Viewer", m.GetComponent<Animator>().runtimeAnimatorController.name));
    }

    [Fact]
    public void PagesWrapBothWaysAndHideUnusedButtons()
    {
        GUIConrtol_note viewer = Open();
        // Turning forward from the last page wraps to page 1, and turning back from page 1 wraps
        // to the last page.
        viewer.TurnPage(true);
        Assert.Equal("002 / 002", Play.Text("Window_AnimationSelect/pageNumber"));
        Assert.Equal(new[] { "Disappear" }, Labels());
        viewer.TurnPage(true);
        Assert.Equal("001 / 002", Play.Text("Window_AnimationSelect/pageNumber"));
        viewer.TurnPage(false);
        Assert.Equal("002 / 002", Play.Text("Window_AnimationSelect/pageNumber"));
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese, "待機", "モデルに触れると反応します。")]
    [InlineData(SystemLanguage.Korean, "대기", "모델을 터치하면 반응합니다.")]
    public void LabelsFollowSystemLanguage(SystemLanguage language, string idle, string message)
    {
        GUIConrtol_note viewer = Open(language);
        Assert.Equal(idle, Labels()[0]);
        // The interactive-mode message must also follow the language that was set at startup.
        viewer.ModeChangeBtn(Scenes.Make<Text>("ModeLabel"));
        Assert.Equal(message, Play.Text("Window_InteractiveMode/InformationText"));
    }

    [Fact]
    public void PlaysClipAndSwitchesMode()
    {
        GUIConrtol_note viewer = Open();
        // The grid button named "4" is expected to play the "Wave" clip on the first model.
        viewer.PlayClipBtn(GameObject.Find("Window_AnimationSelect/gridLayout/4"));
        Assert.Equal("Wave", viewer.chrModel[0].GetComponent<Animator>().state);

        Text label = Scenes.Make<Text>("ModeLabel");
        // The mode button toggles between the two windows, swaps every model to the "Interactive"
        // controller and rewrites its own label to name the other mode.
        viewer.ModeChangeBtn(label);
        Assert.Equal("Change to\nViewer Mode", label.text);
        Assert.True(viewer.InteractiveModeUI.activeSelf && !viewer.AnimationSelectUI.activeSelf);
        Assert.Equal("Touch the model to make it react.", Play.Text("Window_InteractiveMode/InformationText"));
        Assert.All(viewer.chrModel, m => Assert.Equal("Interactive", m.GetComponent<Animator>().runtimeAnimatorController.name));

        viewer.ModeChangeBtn(label);
        Assert.Equal("Change to\nInteractive Mode", label.text);
        Assert.True(viewer.AnimationSelectUI.activeSelf && !viewer.InteractiveModeUI.activeSelf);
        Assert.Equal("Viewer", viewer.chrModel[0].GetComponent<Animator>().runtimeAnimatorController.name);
    }

    [Fact]
    public void CameraZoomsRotatesAndLightAndUiToggle()
    {
        GUIConrtol_note viewer = Open();
        Vector3 lookPoint = new Vector3(0, 1, 0);
        float Distance() => Vector3.Distance(viewer.transform.position, lookPoint);
        // The camera starts 4 units from the look point (0,1,0); one zoom press brings it to 2.5
        // and three presses in all return it to 4.
        Assert.Equal(4f, Distance(), 3);
        viewer.CameraZoomControlBtn();
        Engine.Frame();
        Assert.Equal(2.5f, Distance(), 3);
        viewer.CameraZoomControlBtn();
        viewer.CameraZoomControlBtn();
        Engine.Frame();
        Assert.Equal(4f, Distance(), 3);

        // Auto rotation turns the camera 30 degrees in one second and holds that angle once
        // switched off.
        viewer.CameraRotationControlBtn(new Toggle { isOn = true });
        Engine.Run(1f);
        Assert.Equal(30f, viewer.transform.eulerAngles.y, 1);
        viewer.CameraRotationControlBtn(new Toggle { isOn = false });
        Engine.Run(1f);
        Assert.Equal(30f, viewer.transform.eulerAngles.y, 1);

        viewer.BackLightControlBtn(new Toggle { isOn = false });
        Assert.False(viewer.lightObj[0].activeSelf);
        viewer.ToggleUIVisibility(viewer.AnimationSelectUI);
        Assert.False(viewer.AnimationSelectUI.activeSelf);
    }

    [Fact]
    public void ModelChangeKeepsPlaceAndWraps()
    {
        GUIConrtol_note viewer = Open();
        // The first model is moved to (3,0,0) and the second one's color is set to black, to check
        // what the model change carries over and what it restores.
        viewer.chrModel[0].transform.position = new Vector3(3, 0, 0);
        viewer.chrModel[1].GetComponentsInChildren<Renderer>(true)[0].material.color = new Color(0, 0, 0);
        viewer.LODControlBtn();
        Assert.Equal("Model Change\nNote_Low", viewer.modelChangeButtonlabel.text);
        // Within 0.4 s the next model replaces the current one at the same position, has its
        // color's red back at 1 and becomes the camera's target.
        Engine.Run(0.4f);
        Assert.True(viewer.chrModel[1].activeSelf && !viewer.chrModel[0].activeSelf);
        Assert.Equal(new Vector3(3, 0, 0), viewer.chrModel[1].transform.position);
        Assert.Equal(1f, viewer.chrModel[1].GetComponentInChildren<Renderer>().material.color.r);
        Assert.StartsWith("Note_Low", Play.Text("Window_ModelInformation"));
        Assert.Equal(viewer.chrModel[1].transform, viewer.GetComponent<CamControl>().target);

        // A second press wraps back to the first model, which takes over the position as well.
        viewer.LODControlBtn();
        Engine.Run(0.4f);
        Assert.True(viewer.chrModel[0].activeSelf && !viewer.chrModel[1].activeSelf);
        Assert.Equal(new Vector3(3, 0, 0), viewer.chrModel[0].transform.position);
    }

    [Fact]
    public void ShaderCyclesOnEveryModel()
    {
        GUIConrtol_note viewer = Open();
        Text label = Scenes.Make<Text>("ShaderLabel");
        foreach (string shader in new[] { "Specular", "Diffuse", "Standard" })
        {
            viewer.ShaderControlBtn(label);
            Assert.Equal("Shader Change\n" + shader, label.text);
            // Each press moves every model, inactive renderers included, to the next shader in the
            // order Specular, Diffuse, Standard.
            Assert.All(viewer.chrModel, m => Assert.Equal(shader, m.GetComponentsInChildren<Renderer>(true)[0].material.shader.name));
        }
    }
}
