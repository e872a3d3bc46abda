/*
 * Runs a character viewer UI. It reads animation state names and localized labels from a text
 * asset, pages them onto twelve buttons, and sends button presses to the NoteAnimatorControl of
 * the one active model. It also cycles the active model, the shader and the animator controller,
 * and toggles lights and camera options. Start must read the state list before it builds the first
 * page, because paging and playback index into stateName and stateLabelName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class GUIConrtol_note : MonoBehaviour
{
    public GameObject[] chrModel;
    NoteAnimatorControl chrCtrl;
    int activeLodIdx;
    int shaderIdx;
    int stateLength;
    public TextAsset stateList;
    public TextAsset IMInfo;
    string[] stateName;
    string[] stateLabelName;
    public GameObject[] lightObj;

    public GameObject AnimationSelectUI;
    public GameObject InteractiveModeUI;
    public GameObject ModelInformationUI;

    /// <summary>
    /// These arrays hold twelve entries, which sets the page size. Start fills them from the first
    /// twelve children of the grid layout, so the layout needs at least that many.
    /// </summary>
    GameObject[] ASelectBtn = new GameObject[12];
    Text[] ASelectLabel = new Text[12];

    Text ASelectPage;
    public Text modelChangeButtonlabel;
    Text IMText;
    bool viewerMode = true;
    string[] iModeMsg = new string[3];
    string meshInfoMsg;
    void Start()
    {
        chrCtrl = chrModel[activeLodIdx].GetComponent<NoteAnimatorControl>();
        ModelInformationUI.GetComponentInChildren<Text>().text = chrCtrl.GetMeshData();
        TextReaderState();

        GameObject aSBtn = GameObject.Find("Window_AnimationSelect/gridLayout");
        for (int i = 0; i < ASelectBtn.Length; i++)
        {
            ASelectBtn[i] = aSBtn.transform.GetChild(i).gameObject;
            ASelectLabel[i] = ASelectBtn[i].GetComponentInChildren<Text>();
        }
        ASelectPage = GameObject.Find("Window_AnimationSelect/pageNumber").GetComponentInChildren<Text>();
        TextReaderIMinfo();

        MotionControlBtn(1);
        ChangeAnimator(0);

    }

    public void ModeChangeBtn(Text modeChangelabel)
    {
        if (viewerMode)
        {
            viewerMode = false;
            modeChangelabel.text = "Change to\nViewer Mode";
            AnimationSelectUI.SetActive(false);
            InteractiveModeUI.SetActive(true);
            // GameObject.Find returns only active objects. That is why the text is looked up after
            // the interactive window is activated, and only on the first switch.
            if (IMText == null)
            {
                IMText = GameObject.Find("Window_InteractiveMode/InformationText").GetComponent<Text>();
                IMText.text = iModeMsg[0];
            }
            // Controller 1 goes with interactive mode and controller 0 with viewer mode.
            ChangeAnimator(1);
        }
        else if (!viewerMode)
        {
            viewerMode = true;
            modeChangelabel.text = "Change to\nInteractive Mode";
            AnimationSelectUI.SetActive(true);
            InteractiveModeUI.SetActive(false);
            ChangeAnimator(0);
        }
    }

    public void ToggleUIVisibility(GameObject uiGrp)
    {
        uiGrp.SetActive(!uiGrp.activeSelf);
    }

    public void MotionControlBtn(int currentPage)
    {
        int btnCount = ASelectBtn.Length;

        // With 30 states there are 3 pages. Page 0 wraps to 3 and page 4 wraps to 1, so TurnPage
        // can step past either end.
        int totalPage = Mathf.CeilToInt((float)stateName.Length / btnCount);
        if (currentPage == 0)
        {
            currentPage = totalPage;
        }
        else if (currentPage > totalPage)
        {
            currentPage = 1;
        }
        // The current page is stored in the label object's name, and TurnPage parses it back from
        // there.
        ASelectPage.name = currentPage.ToString();
        ASelectPage.text = currentPage.ToString("D3") + " / " + totalPage.ToString("D3");
        for (int i = 0; i < btnCount; i++)
        {
            // k is this button's state index; for example, page 3, button 5 gives 29. Buttons past
            // the last state are hidden, and the others are renamed to k so PlayClipBtn can read
            // it.
            int k = ((currentPage - 1) * btnCount) + i;
            if (k >= stateName.Length)
            {
                ASelectBtn[i].SetActive(false);
                continue;
            }
            else
            {
                ASelectBtn[i].SetActive(true);
                ASelectBtn[i].name = k.ToString();
                ASelectLabel[i].text = stateLabelName[k];
            }
        }
    }
    public void PlayClipBtn(GameObject self)
    {
        int j = int.Parse(self.name);
        chrCtrl.PlayClip(stateName[j]);
    }
    public void TurnPage(bool isNextPage)
    {
        int currentPage = int.Parse(ASelectPage.name);
        if (isNextPage)
        {
            currentPage++;
        }
        else
        {
            currentPage--;
        }
        MotionControlBtn(currentPage);
    }
    public void CameraZoomControlBtn()
    {
        gameObject.GetComponent<CamControl>().CamZoom();
    }
    public void CameraRotationControlBtn(Toggle tgle)
    {
        gameObject.GetComponent<CamControl>().RotateOption(tgle.isOn);
    }
    public void BackLightControlBtn(Toggle tgle)
    {
        foreach (GameObject obj in lightObj)
        {
            obj.SetActive(tgle.isOn);
        }
    }
    public void LODControlBtn()
    {
        GameObject tempObj = chrModel[activeLodIdx];
        // This index is computed only for the label; ChangeLOD advances activeLodIdx itself after
        // the disappear clip.
        int i = activeLodIdx;
        i++;
        if (i == chrModel.Length)
        {
            i = 0;
        }
        modelChangeButtonlabel.text = "Model Change\n" + chrModel[i].gameObject.name;
        StartCoroutine(ChangeLOD(tempObj));
    }

    IEnumerator ChangeLOD(GameObject currentActiveChr)
    {
        // The outgoing model plays its disappear clip for 0.3 s before the swap.
        chrModel[activeLodIdx].GetComponent<NoteAnimatorControl>().PlayClip("Disappear");
        yield return new WaitForSeconds(0.3f);
        activeLodIdx++;
        if (activeLodIdx == chrModel.Length)
        {
            activeLodIdx = 0;
        }
        for (int i = 0; i < chrModel.Length; i++)
        {
            if (i != activeLodIdx)
            {
                chrModel[i].SetActive(false);
            }
        }
        chrModel[activeLodIdx].SetActive(true);
        chrCtrl = chrModel[activeLodIdx].GetComponent<NoteAnimatorControl>();
        // The new model takes the old model's position and rotation, so the swap happens in place.
        // It then starts on the first state and becomes the camera target.
        chrModel[activeLodIdx].transform.position = currentActiveChr.transform.position;
        chrModel[activeLodIdx].transform.rotation = currentActiveChr.transform.rotation;
        chrModel[activeLodIdx].GetComponent<NoteAnimatorControl>().SetColor();
        chrCtrl.PlayClip(stateName[0]);
        ModelInformationUI.GetComponentInChildren<Text>().text = chrCtrl.GetMeshData();
        gameObject.GetComponent<CamControl>().target = chrModel[activeLodIdx].transform;

    }
    public void ShaderControlBtn(Text label)
    {
        // The index cycles 0, 1, 2, 0. Because shaderIdx starts at 0, the first press selects
        // Specular, and every model gets that shader.
        shaderIdx++;
        if (shaderIdx > 2)
        {
            shaderIdx = 0;
        }
        string[] shdrList = { "Standard", "Specular", "Diffuse" };
        for (int i = 0; i < chrModel.Length; i++)
        {
            chrModel[i].GetComponent<NoteAnimatorControl>().SetShader(shdrList[shaderIdx]);
        }
        label.text = "Shader Change\n" + shdrList[shaderIdx];
    }

    /// <summary>
    /// Every model gets the controller, not just the active one, so a later model change keeps the
    /// current mode.
    /// </summary>
    void ChangeAnimator(int idx)
    {
        for (int i = 0; i < chrModel.Length; i++)
        {
            chrModel[i].GetComponent<NoteAnimatorControl>().ControllerChange(idx);
        }
    }

    void TextReaderState()
    {
        // Each line is "name,?,label,label,label". Every line needs column 2 + language index;
        // a trailing newline is trimmed first.
        string[] stateLines = stateList.text.TrimEnd().Split('\n');
        stateName = new string[stateLines.Length];
        stateLabelName = new string[stateLines.Length];
        for (int i = 0; i < stateLines.Length; i++)
        {
            string[] lineInfo = stateLines[i].Split(',');
            stateName[i] = lineInfo[0];
            stateLabelName[i] = lineInfo[2 + GetSystemLanguage()];
        }
    }

    /// <summary>
    /// Slash-separated segment n holds the message for language index n from GetSystemLanguage.
    /// </summary>
    void TextReaderIMinfo()
    {
        string[] lineInfo = IMInfo.text.Split('/');
        iModeMsg[0] = lineInfo[GetSystemLanguage()];
    }
    /// <summary>
    /// Returns 1 for Japanese, 2 for Korean and 0 otherwise. TextReaderState adds 2 to this value,
    /// so Korean reads label column 4.
    /// </summary>
    int GetSystemLanguage()
    {
        int n;
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            n = 1;
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            n = 2;
        }
        else
        {
            n = 0;
        }
        return n;
    }
}
