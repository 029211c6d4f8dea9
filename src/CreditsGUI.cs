/*
 * Credits panel that opens through the shared GUI_Base show routine and closes through one
 * coroutine, reached by tapping the back button or by pressing escape, which plays a button sound
 * and asks GUI2D to navigate back from this screen.
 */
using Coffee.UIEffects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreditsGUI : GUI_Base
{
  [Space(20)]
  public Transform btn_back;

  public void Init()
  {
  }

  public IEnumerator Show()
  {
    this.gameObject.SetActive(false);
    this.transform.position = Vector3.down * 10000;

    OnEscapePressed = OnButtonBackIE;

    yield return GUI2D.Instance.StartCoroutine(base.Show());
  }

  protected override void Update()
  {
    base.Update();

    if (GUI2D.Instance.tappedObject != null)
    {
      if (GUI2D.Instance.tappedObject == this.btn_back)
        GUI2D.Instance.StartCoroutine(OnButtonBackIE());
    }
  }

  IEnumerator OnButtonBackIE()
  {
    SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);

    GUI2D.Instance.HandleNavigationBack(this);
    yield break;
  }
}
