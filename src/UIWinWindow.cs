/*
 * Shows the win screen at the end of a level. On Start it turns move.GetResultStar into zero to
 * three stars, plays the matching star tweens, adds a coin reward to UIShopData.Money and passes
 * the star count to UILevelData.UpdateLevel. It shows the kill count from EnemyData and
 * initializes ADManger and UMengManger. It plays a sound after 3 s and loads the menu scene after
 * 8 s.
 */
using UnityEngine;

public class UIWinWindow : MonoBehaviour
{
    public TweenAlpha m_star1;
    public TweenAlpha m_star2;
    public TweenAlpha m_star3;

    public UILabel m_rewardmoney;
    public UILabel m_rewardkill;

    private float m_result;

    void Start()
    {
        // Closed is scheduled for 8 s, so the menu scene loads on its own unless Closed runs
        // earlier through UIWin.Hide.
        Invoke("PlayEffect", 3f);
        Invoke("Closed", 8f);
        InitStar();
        ShowKill();
        InitInterface();
    }

    private void ShowAppUrl()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            string url = "market://details?id=" + jo.Call<string>("getPackageName");
            Application.OpenURL(url);
        }
    }

    void PlayEffect()
    {
        AudioManager.Instance.PlayEffects(gameObject, "shipfire");
    }

    void ShowMoney(int star)
    {
        float rewardMoney = UILevelData.GetLevelMoney(EnemyData.Level);
        DB_Level dbLevel = UILevelData.GetLevelById(EnemyData.Level);
        int levelstar = UILevelData.GetLevelStar(dbLevel.Id);
        // On Android, the app's store page opens the first time level 10 is won with at least one
        // star.
        if (star > 0 && levelstar == 0 && EnemyData.Level == 10)
        {
            ShowAppUrl();
        }
        // Money is paid only for new stars beyond the stored best, as a share of the level reward:
        // with a reward of 1000, going from 1 to 3 stars pays 800; repeating or lowering a result
        // pays a flat 50.
        if (star > levelstar)
        {
            if (star == 1)
            {
                rewardMoney = rewardMoney * 0.2f;
            }
            else if (star == 2 && levelstar == 0)
            {
                rewardMoney = rewardMoney * 0.5f;
            }
            else if (star == 2 && levelstar == 1)
            {
                rewardMoney = rewardMoney * 0.3f;
            }
            else if (star == 3 && levelstar == 0)
            {
                rewardMoney = rewardMoney * 1f;
            }
            else if (star == 3 && levelstar == 1)
            {
                rewardMoney = rewardMoney * 0.8f;
            }
            else if (star == 3 && levelstar == 2)
            {
                rewardMoney = rewardMoney * 0.5f;
            }
            else
            {
                rewardMoney = 50;
            }
        }
        else
        {
            rewardMoney = 50;
        }
        m_rewardmoney.text = ((int)rewardMoney).ToString();
        UIShopData.Money = UIShopData.Money + (int)rewardMoney;
    }

    void ShowKill()
    {
        m_rewardkill.text = EnemyData.EnemyCount.ToString();
    }

    void PlayStar1()
    {
        m_star1.Play(true);
    }

    void PlayStar2()
    {
        m_star2.Play(true);
    }
    void PlayStar3()
    {
        m_star3.Play(true);
    }

    /// <summary>
    /// 初始化胜利执行
    /// </summary>
    void InitStar()
    {
        int star = GetStar();
        // With zero stars, no star tweens play and no money or level update happens.
        if (star <= 0)
        {
            return;
        }
        else if (star == 3)
        {
            PlayStar1();
            PlayStar2();
            PlayStar3();
        }
        else if (star == 2)
        {
            PlayStar1();
            PlayStar2();
        }
        else if (star == 1)
        {
            PlayStar1();
        }

        // ShowMoney reads the level's stored stars before UpdateLevel receives the new count.
        ShowMoney(star);

        UILevelData.UpdateLevel(star);
    }

    void InitInterface()
    {
        ADManger.Instance.Init();
        UMengManger.Instance.Init();
    }

    private int GetStar()
    {
        m_result = move.GetResultStar();
        // A result of 0.7 or more gives 3 stars, 0.4 or more gives 2, and anything above 0 gives
        // 1; for example, 0.55 gives 2.
        if (m_result >= 0.7f)
        {
            return 3;
        }
        else if (m_result >= 0.4f)
        {
            return 2;
        }
        else if (m_result > 0f)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }


    public void Closed()
    {
        Application.LoadLevel("Sence_Menu");
        ADManger.ShowInterstitial();
        Destroy(gameObject);
    }
}
