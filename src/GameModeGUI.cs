/*
 * Yes/no popup that chooses between two play modes supplied by the caller. Init stores the two
 * callbacks and localizes the button labels. Update checks GUI2D's tapped object each frame: yes
 * runs the two-way callback, while no and escape run the one-way callback, and each then closes
 * the popup.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameModeGUI : GUI_Base
{
  [Space(20)]
  public Transform btn_yes;
  public Transform btn_no;
  public TextMesh txt_desc;
  public GameObject[] goTypes;
  public TextMesh txt_no;
  public TextMesh txt_yes;

  private Action oneWay;
  private Action twoWay;

  /// <summary>
  /// Must run before any tap or escape, because both handlers invoke the stored delegates directly.
  /// </summary>
  public void Init(Action PlayOnOneWay, Action PlayOnTwoWay)
  {
    oneWay = PlayOnOneWay;
    twoWay = PlayOnTwoWay;

    txt_no.SetText(Localization.Localize("BUTTON_no"));
    txt_yes.SetText(Localization.Localize("BUTTON_yes"));
  }
  protected override void Update()
  {
    base.Update();

    if (GUI2D.Instance.tappedObject != null)
    {
      if (GUI2D.Instance.tappedObject == this.btn_no)
        GUI2D.Instance.StartCoroutine(OnButtonNoIE());

      if (GUI2D.Instance.tappedObject == this.btn_yes)
        GUI2D.Instance.StartCoroutine(OnButtonYesIE());
    }
  }  
  public IEnumerator Show()
  {
    this.gameObject.SetActive(false);
    // Only y changes and x and z are kept, so the panel starts far off-screen before base.Show
    // runs.
    var pos = this.transform.position;
    pos.y = 10000;
    this.transform.position = pos;

    OnEscapePressed = OnButtonNoIE;

    yield return GUI2D.Instance.StartCoroutine(base.Show());
  }

  IEnumerator OnButtonYesIE()
  {
    GUI2D.Instance.PlayFX_YellowButtonShine(this.btn_yes);

    twoWay();
    SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);

    yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.ClosePopupGUI());
  }
  IEnumerator OnButtonNoIE()
  {
    GUI2D.Instance.PlayFX_YellowButtonShine(this.btn_no);

    this.oneWay();
    SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);

    yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.ClosePopupGUI());
  }
}
