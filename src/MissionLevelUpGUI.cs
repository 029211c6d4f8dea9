/*
 * Runs the level-up screen, opened after the level counter has advanced. Init lays out the reward
 * icons and pays out the finished level's rewards. Continue or escape closes the screen through
 * back navigation. Share posts a message and stores OnShared, which grants the cash reward again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionLevelUpGUI : GUI_Base
{
    [Space(20)]
    public Transform rewardRefill;
    public Transform rewardCash;
    public Transform rewardBike;

    [Space(10)]
    public TextMesh txt_level;
    public TextMesh txt_cashReward;
    public TextMesh txt_cashRewardFB;

    [Space(10)]
    public Transform btnContinue;
    public Transform btnFacebook;




    private MissionSystem.Level missionLevel;

    /// <summary>
    /// User.MissionLevel already holds the new level, so the cash comes from level newLevel-1 while
    /// the bike check uses newLevel. With a bike, the rewards sit at x -300, 0 and 300. Without
    /// one, refill and cash sit at -150 and 150, and the bike icon is pushed far out of view.
    /// </summary>
    public void Init()
    {
        int newLevel = User.MissionLevel;

        missionLevel = MissionSystem.GetLevel(newLevel-1);

        BikeData bike = User.GetBikeUnlockedOnLevel(newLevel);
        Vector3 posTemp = rewardRefill.transform.localPosition;
        posTemp.x = bike == null ? -150 : -300;
        rewardRefill.transform.localPosition = posTemp;
        posTemp = rewardCash.transform.localPosition;
        posTemp.x = bike == null ? 150 : 0;
        rewardCash.transform.localPosition = posTemp;
        posTemp = rewardBike.transform.localPosition;
        posTemp.x = bike == null ? 100000 : 300;
        rewardBike.transform.localPosition = posTemp;

        txt_level.text = "" + (newLevel + 1);
        txt_cashReward.SetText( "$" + Util.FormatCash (missionLevel.cashReward));
        txt_cashRewardFB.SetText("+$" + Util.FormatCash(missionLevel.cashReward));

        SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Level_Up, 1);

        // Cash, full lives and the save all happen here, so each Init call grants them once more.
        User.EarnCash( missionLevel.cashReward);
        User.FullRechargeLives();
        User.SaveData();
    }

    private void OnShared(eSocialAdapter adapter)
    {
        User.EarnCash(missionLevel.cashReward);
    }

    protected override void Update()
    {
        base.Update();

        // Only one transform can be the tapped one, so at most one of these branches runs.
        if (GUI2D.Instance.tappedObject != null)
        {
            if (GUI2D.Instance.tappedObject == btnContinue)
            {
                GUI2D.Instance.StartCoroutine(OnButtonCloseIE());
            }
            if (GUI2D.Instance.tappedObject == btnFacebook)
            {
                GUI2D.Instance.StartCoroutine(OnButtonFacebookIE());
            }
        }
    }

    public IEnumerator Show()
    {
        gameObject.SetActive(false);

        Vector3 pos = transform.position;
        pos.y = 10000;
        transform.position = pos;

        OnEscapePressed = OnButtonCloseIE;

        yield return GUI2D.Instance.StartCoroutine(base.Show());


    }

    private IEnumerator OnButtonCloseIE()
    {
        SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);
        GUI2D.Instance.HandleNavigationBack(this);
        yield break;
    }

    private IEnumerator OnButtonFacebookIE()
    {
        // Hidden first so the share cannot be started twice from this screen. Game.links must be
        // non-empty, because Random.Range with an int maximum picks an index below
        // Game.links.Count.
        btnFacebook.gameObject.SetActive(false);
        SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);

        Dictionary<string, string> datas = new Dictionary<string, string>();
        datas.Add("contentUrl", "http://download.example/applink.htm");
        datas.Add("contentTitle", "Highway Traffic Rider");
        datas.Add("contentDescription", "I have just reached level " + txt_level.text);
        datas.Add("photoUrl", Game.links[Random.Range(0, Game.links.Count)]);

        // The callback is stored before sharing so OnShared can be reached through
        // Game.LastShareAction. The screen closes right away without waiting for the share.
        Game.LastShareAction = OnShared;
        PluginManager.social.Share(eSocialAdapter.Facebook, datas);

        GUI2D.Instance.HandleNavigationBack(this);
        yield break;
    }
}
