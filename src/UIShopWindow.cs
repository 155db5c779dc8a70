/*
 * Runs the ship shop. It loads shop data, builds a list button for each ship from
 * UIShopData.GetAllShip and, when ShipList is empty, a 3D model for each ship, then keeps the
 * selected ship's stats, buttons and camera in step. A pick from the list goes through ChangeItem,
 * which sets m_shipidselected, starts the camera glide to that model's CameraPosition child and
 * calls ChangeInfo, which fixes m_shipidnow for the buy, upgrade and battle actions. Purchases,
 * upgrades and the battle ship go through UIShopData and PlayerPrefs, and panels slide out with
 * tweens before another window opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIShopWindow : MonoBehaviour
{
    public GameObject m_itemprefab;
    public GameObject m_itemparent;
    public GameObject m_shipparent;
    public GameObject m_MainCamera;
    public TweenPosition m_tpleft;
    public TweenPosition m_tpright;
    public TweenPosition m_tptop;
    public TweenPosition m_tptop2;
    public TweenPosition m_tpbottom;
    public TweenPosition m_tpbottoml;
    public TweenPosition m_tpbottomr;
    public UILabel m_armor;
    public UILabel m_armorlevel;
    public UILabel m_armorprice;
    public UILabel m_speed;
    public UILabel m_speedlevel;
    public UILabel m_speedprice;
    public UILabel m_damage;
    public UILabel m_damagelevel;
    public UILabel m_damageprice;
    public UILabel m_reload;
    public UILabel m_reloadlevel;
    public UILabel m_reloadprice;
    public UILabel m_bullet;
    public UILabel m_plane;
    public UILabel m_fish;
    public UILabel m_missile;
    public UILabel m_god;
    public UILabel m_shipname;
    public UISlider m_sliderarmor;
    public UISlider m_silderspeed;
    public UISlider m_silderdamage;
    public UISlider m_silderreload;
    public GameObject m_bg1;
    public GameObject m_bg2;
    public GameObject m_bg3;
    public GameObject m_bg4;

    /// <summary>
    /// Id last passed to ChangeItem; ChangeInfo looks it up and copies the returned ship's id into
    /// m_shipidnow, which the buy, upgrade and battle buttons act on.
    /// </summary>
    private int m_shipidselected;
    private int m_shipidnow;
    /// <summary>
    /// Maps a ship id to its 3D model under ShipList; ChangeItem reads it with the indexer, so
    /// selecting an id with no entry throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, GameObject> m_Dicship = new Dictionary<int, GameObject>();
    private GameObject m_shipitem;
    public GameObject m_btbattleship;
    public GameObject m_btbuyship;
    public UILabel m_money;
    public GameObject m_a1;
    /// <summary>
    /// CameraPosition child of the selected model that MoveToTarget pulls the main camera toward.
    /// </summary>
    private GameObject m_target;

    /// <summary>
    /// 初始化商店
    /// </summary>
    public void Init()
    {
        AudioManager.Instance.PlayMusic("menu");

        m_shipparent = GameObject.Find("ShipList");

        m_MainCamera = GameObject.Find("Main Camera");
        // Shop data is loaded before the list is built, and InitShipList selects the battle ship
        // through ChangeItem, which sets m_shipidselected before ChangeInfo reads it.
        UIShopData.Init();
        InitShipList();
        InitSelfInfo();
        ChangeInfo();
    }

    void Update()
    {
        // Pressing Space adds 10000 to the stored money and refreshes the money label.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            UIShopData.Money = UIShopData.Money + 10000;
            InitSelfInfo();
            Debug.Log("金币增加10000");
        }
    }

    /// <summary>
    /// 商店主窗口按钮弹出商店
    /// </summary>
    public void ShowMyShip()
    {
        // Each call cancels a pending DesSelf and schedules a new one, so the window is destroyed
        // 1.5 s after the latest call.
        CancelInvoke("DesSelf");
        m_shipparent = GameObject.Find("ShipList");

        m_MainCamera = GameObject.Find("Main Camera");
        UIShopData.Init();
        InitShipList();
        Invoke("DesSelf", 1.5f);
    }

    /// <summary>
    /// 列表左移
    /// </summary>
    public void MoveLeft()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        m_itemparent.transform.parent.GetComponent<UIScrollView>().Scroll(6.8f);
    }

    /// <summary>
    /// 列表右移
    /// </summary>
    public void MoveRight()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        m_itemparent.transform.parent.GetComponent<UIScrollView>().Scroll(-6.8f);
    }

    /// <summary>
    /// 清空列表船
    /// </summary>
    void ClearShipList()
    {
        foreach (Transform item in m_shipparent.transform)
        {
            if (item.gameObject.activeSelf)
            {
                Destroy(item.gameObject);
            }

        }
    }

    /// <summary>
    /// 初始化商店列表
    /// </summary>
    void InitShipList()
    {
        // Buttons are created on every call, while models are created only when ShipList has no
        // children, so models from an earlier build are reused.
        Dictionary<int, DB_Ship> shipList = UIShopData.GetAllShip();
        //生成原形按钮
        foreach (var item in shipList.Values)
        {
            // Ships with ShipId above 11 get neither a button nor a model.
            if (item.ShipId > 11)
            {
                //BUG船不展示
                continue;
            }
            InitItem(item);
        }

        if (m_shipparent.transform.childCount <= 0)
        {
            ClearShipList();
            //生成炮船
            foreach (var item in shipList.Values)
            {
                if (item.ShipId > 11)
                {
                    //BUG船不展示
                    continue;
                }
                InitShipPosition(item.ShipId, item.AssetPath, item.ShipName);
            }
        }


        // InitDic also registers models that already sat under ShipList, so reused models get
        // entries too.
        InitDic();
        m_itemparent.GetComponent<UIGrid>().Reposition();

        // GetBattleShipId gives 0 when nothing was saved, and ChangeItem then looks up key 0 in
        // m_Dicship.
        ChangeItem(GetBattleShipId());
        // Scrolling to the selected ship runs 0.1 s later, after the grid has been repositioned.
        Invoke("InitPanlePosition", 0.1f);
    }

    /// <summary>
    /// 显示商店里的船实例
    /// </summary>
    /// <param name="index"></param>
    /// <param name="path"></param>
    /// <param name="name"></param>
    void InitShipPosition(int index, string path, string name)
    {
        GameObject _ship = AssetManager.Instantiate(path);
        // The model is named by its plain id, such as "7", which InitDic parses back to the key 7.
        _ship.name = index.ToString();
        _ship.transform.parent = m_shipparent.transform;
        _ship.transform.localPosition = new Vector3(-5.830001f, -1f, 4.39f);
        // Models are spaced 160 units apart along their forward axis; ship 3 sits 2 * 160 = 320
        // units ahead of the base position.
        _ship.transform.Translate(Vector3.forward * (index - 1) * 160);
        // Camera1 is reparented from the model to ShipList itself.
        _ship.transform.FindChild("Camera1").parent = m_shipparent.transform;

        // If the id is already registered, the existing entry is kept and the new model is not
        // stored.
        if (!m_Dicship.ContainsKey(index))
        {
            m_Dicship.Add(index, _ship);
        }
    }

    /// <summary>
    /// 船按钮
    /// </summary>
    /// <param name="ship"></param>
    void InitItem(DB_Ship ship)
    {
        GameObject _item = AssetManager.Instantiate(m_itemprefab, m_itemparent.transform);
        // Zero-padded names, such as ShipId 7 giving "007", still parse to 7 in ChangeItem and so
        // match the model keys.
        _item.name = string.Format("{0:000}", ship.ShipId);
        _item.SetActive(true);
        _item.transform.localPosition = Vector3.zero;
        _item.GetComponentInChildren<UILabel>().text = ship.ShipName;
        Texture texture = AssetManager.InstantiateObject("Textures/" + ship.ShipName) as Texture;

        UITexture uiTexture = _item.GetComponent<UITexture>();
        UISprite lockBG = _item.transform.FindChild("lock").GetComponent<UISprite>();
        UILabel priceLabel = _item.transform.FindChild("money").GetComponent<UILabel>();
        UILabel unlockLabel = _item.transform.FindChild("unlock").GetComponent<UILabel>();
        // Unlock text splits ship.Level into stage and mission. With Level 25 the stage is
        // (25-1)/20+1 = 2 and the mission is 25%20 = 5. A remainder of 0 is shown as mission 20.
        string stage = ((ship.Level - 1) / 20 + 1).ToString();
        int mission = ship.Level % 20;
        if (mission == 0)
        {
            mission = 20;
        }

        priceLabel.text = ship.Price.ToString();
        uiTexture.mainTexture = texture;
        int levelId = UILevelData.GetMaxFinish();
        // A ship is locked while the highest finished level is below ship.Level; locked items show
        // the stage-mission text and an opaque lock sprite.
        if (levelId < ship.Level)
        {
            unlockLabel.text = "Stage:" + stage + "-Mission:" + mission.ToString();
            lockBG.alpha = 1;
        }
        else
        {
            unlockLabel.text = string.Empty;
            lockBG.alpha = 0;
        }
        // Only the saved battle ship's toggle is switched on, and its item is kept in m_shipitem.
        if (ship.ShipId == GetBattleShipId())
        {
            _item.GetComponent<UIToggle>().value = true;
            m_shipitem = _item;
        }
    }

    /// <summary>
    /// 初始化商店位置
    /// </summary>
    void InitPanlePosition()
    {
        // Scroll distance is the ship id times 2 for ids below 6 and times 3 otherwise: id 4
        // scrolls 8, id 7 scrolls 21.
        float distance = 3f;
        if (m_shipidnow < 6)
        {
            distance = 2f;
        }
        m_itemparent.transform.parent.GetComponent<UIScrollView>().Scroll(distance * m_shipidnow);
    }

    /// <summary>
    /// 初始化玩家金额
    /// </summary>
    void InitSelfInfo()
    {
        m_money.text = UIShopData.Money.ToString();
    }

    /// <summary>
    /// 初始化商店面板数值
    /// </summary>
    /// <param name="ship"></param>
    void InitInfo(DB_Ship ship)
    {
        m_shipname.text = ship.ShipName;


        // Item types 1 to 4 are armor, speed, damage and reload; each stat shows the base value
        // plus any upgrade bonus, such as "1200 + 300".
        int armor = UIShopData.GetShipItemValue(ship.ShipId, 1);
        if (armor > 0)
        {
            m_armor.text = ship.Armor.ToString() + " + " + armor.ToString();
        }
        else
        {
            m_armor.text = ship.Armor.ToString();
        }
        m_armorlevel.text = "LV" + UIShopData.GetShipItemLevel(ship.ShipId, 1);
        // A price of 0 marks the top level: the price reads MAX, a white b_max background covers
        // the row and the row's bt button collider is turned off; otherwise the background is
        // hidden and the button is enabled.
        int armorprice = UIShopData.GetShipItemPrice(ship.ShipId, ship.ArmorLevel + 1, 1);
        if (armorprice == 0)
        {
            m_armorprice.text = "MAX";
            m_bg1.SetActive(true);
            m_bg1.GetComponent<UISprite>().spriteName = "b_max";
            m_bg1.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            m_armorprice.transform.parent.FindChild("bt").collider.enabled = false;
        }
        else
        {
            m_bg1.SetActive(false);
            m_armorprice.transform.parent.FindChild("bt").collider.enabled = true;
            m_armorprice.text = armorprice.ToString();
        }

        int speed = UIShopData.GetShipItemValue(ship.ShipId, 2);
        if (speed > 0)
        {
            m_speed.text = ship.Speed.ToString() + " + " + speed.ToString();
        }
        else
        {
            m_speed.text = ship.Speed.ToString();
        }
        m_speedlevel.text = "LV" + UIShopData.GetShipItemLevel(ship.ShipId, 2);
        int speedprice = UIShopData.GetShipItemPrice(ship.ShipId, ship.SpeedLevel + 1, 2);
        if (speedprice == 0)
        {
            m_bg2.SetActive(true);
            m_speedprice.text = "MAX";
            m_bg2.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            m_bg2.GetComponent<UISprite>().spriteName = "b_max";
            m_speedprice.transform.parent.FindChild("bt").collider.enabled = false;
        }
        else
        {
            m_bg2.SetActive(false);
            m_speedprice.transform.parent.FindChild("bt").collider.enabled = true;
            m_speedprice.text = speedprice.ToString();
        }
        int damage = UIShopData.GetShipItemValue(ship.ShipId, 3);
        if (damage > 0)
        {
            m_damage.text = ship.Damage.ToString() + " + " + damage.ToString();
        }
        else
        {
            m_damage.text = ship.Damage.ToString();
        }
        m_damagelevel.text = "LV" + UIShopData.GetShipItemLevel(ship.ShipId, 3);
        int damageprice = UIShopData.GetShipItemPrice(ship.ShipId, ship.DamageLevel + 1, 3);
        if (damageprice == 0)
        {
            m_bg3.SetActive(true);
            m_damageprice.text = "MAX";
            m_bg3.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            m_bg3.GetComponent<UISprite>().spriteName = "b_max";
            m_damageprice.transform.parent.FindChild("bt").collider.enabled = false;
        }
        else
        {
            m_bg3.SetActive(false);
            m_damageprice.transform.parent.FindChild("bt").collider.enabled = true;
            m_damageprice.text = damageprice.ToString();
        }
        float reload = ship.Reload;
        float reloadvalue = UIShopData.GetShipItemValueF(ship.ShipId, 4);
        if (reloadvalue > 0)
        {
            // For reload the bonus is subtracted: base 5.0 with bonus 1.5 shows "5.0s - 1.5s".
            m_reload.text = reload.ToString("0.0") + "s" + " - " + reloadvalue.ToString("0.0") + "s";
        }
        else
        {
            m_reload.text = reload.ToString("0.0") + "s";
        }
        m_reloadlevel.text = "LV" + UIShopData.GetShipItemLevel(ship.ShipId, 4);
        int reloadprice = UIShopData.GetShipItemPrice(ship.ShipId, ship.ReloadLevel + 1, 4);
        if (reloadprice == 0)
        {
            m_bg4.SetActive(true);
            m_bg4.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            m_bg4.GetComponent<UISprite>().spriteName = "b_max";
            m_reloadprice.text = "MAX";
            m_reloadprice.transform.parent.FindChild("bt").collider.enabled = false;
        }
        else
        {
            m_bg4.SetActive(false);
            m_reloadprice.transform.parent.FindChild("bt").collider.enabled = true;
            m_reloadprice.text = reloadprice.ToString();
        }

        // A ship locked by level, or with a PlayerPrefs flag of 0, gets all four backgrounds shown
        // with a gray update sprite, replacing any MAX look set above; the button colliders keep
        // the state set above.
        int id = UILevelData.GetMaxFinish();
        int flag = PlayerPrefs.GetInt(ship.ShipId.ToString());
        if (id < ship.Level || flag == 0)
        {

            UISprite bg1 = m_bg1.GetComponent<UISprite>();
            UISprite bg2 = m_bg2.GetComponent<UISprite>();
            UISprite bg3 = m_bg3.GetComponent<UISprite>();
            UISprite bg4 = m_bg4.GetComponent<UISprite>();
            bg1.spriteName = "update";
            bg2.spriteName = "update";
            bg3.spriteName = "update";
            bg4.spriteName = "update";
            bg1.color = new Color(101f / 255, 101f / 255, 101f / 255, 1);
            bg2.color = new Color(101f / 255, 101f / 255, 101f / 255, 1);
            bg3.color = new Color(101f / 255, 101f / 255, 101f / 255, 1);
            bg4.color = new Color(101f / 255, 101f / 255, 101f / 255, 1);
            m_bg1.SetActive(true);
            m_bg2.SetActive(true);
            m_bg3.SetActive(true);
            m_bg4.SetActive(true);
        }


        m_bullet.text = "×" + ship.Bullet.ToString();
        m_plane.text = "×" + ship.Plane.ToString();
        m_missile.text = "×" + ship.Missile.ToString();
        m_god.text = "×" + ship.God.ToString();

        // Bars are the total stat over a fixed scale: armor 3000 + 600 gives 3600 / 6000 = 0.6,
        // speed uses 150 and damage 350.
        m_sliderarmor.value = ((float)ship.Armor + armor) / 6000;
        m_silderspeed.value = ((float)ship.Speed + speed) / 150;
        m_silderdamage.value = ((float)ship.Damage + damage) / 350;
        // Reload is inverted: base 5 with bonus 2 gives 3 / (5 - 2) = 1.
        m_silderreload.value = 3 / (ship.Reload - reloadvalue);
    }

    /// <summary>
    /// 升级船只属性
    /// </summary>
    /// <param name="go"></param>
    public void ShipItemLevelUp(GameObject go)
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        // The type comes from the button parent's name, so that parent must be named with the item
        // type number, 1 to 4.
        int shipItemType = int.Parse(go.transform.parent.name);
        //升级操作
        if (!UIShopData.ShipItemLevelUp(m_shipidnow, shipItemType))
        {
            return;
        }

        // After a successful upgrade, shop data is reloaded before the panel and money are
        // redrawn; a refused upgrade changes nothing on screen.
        UIShopData.Init();
        ChangeInfo();
        InitSelfInfo();
        // A copy of the m_a1 template is activated under the upgraded row at a fixed local
        // position.
        GameObject _plus = AssetManager.Instantiate(m_a1);
        _plus.SetActive(true);
        _plus.transform.parent = go.transform.parent;
        _plus.transform.localScale = Vector3.one;
        _plus.transform.localPosition = new Vector3(-408.2133f, 700f, 0f);
    }

    /// <summary>
    /// 改变customize当前船只时显示此船的信息
    /// </summary>
    void ChangeInfo()
    {
        // m_shipidselected must already hold a valid ship id; m_shipidnow is taken from the
        // returned ship and is then used by buy, upgrade and battle.
        DB_Ship ship = UIShopData.GetShipById(m_shipidselected);
        m_shipidnow = ship.ShipId;
        CheckBuy(ship);
        InitInfo(ship);
    }

    /// <summary>
    /// 登记商店中的船
    /// </summary>
    void InitDic()
    {
        // Registers every child of ShipList by the integer in its name, without replacing existing
        // entries.
        foreach (Transform item in m_shipparent.transform)
        {
            int id = 0;
            // Names that are not integers, such as the Camera1 objects moved here by
            // InitShipPosition, leave id at 0, so the first such child is stored under key 0.
            int.TryParse(item.gameObject.name, out id);
            if (!m_Dicship.ContainsKey(id))
            {
                m_Dicship.Add(id, item.gameObject);
            }

        }
    }

    /// <summary>
    /// 切换当前船
    /// </summary>
    /// <param name="obj"></param>
    public void ChangeItem(GameObject obj)
    {
        // The click sound plays only while the menu window is absent.
        if (UIMenu.Instance.ui == null)
        {
            AudioManager.Instance.PlayEffects(obj, "bt");
        }

        // Stopping first keeps a second MoveToTarget loop from running alongside the new one.
        StopMove();
        // Button names like "007" parse to 7; a non-numeric name makes int.Parse throw.
        m_shipidselected = int.Parse(obj.name);
        m_target = m_Dicship[m_shipidselected].transform.FindChild("CameraPosition").gameObject;
        InvokeRepeating("MoveToTarget", 0.01f, 0.02f);
        ChangeInfo();
    }
    /// <summary>
    /// 外部调用切换当前船
    /// </summary>
    /// <param name="id"></param>
    public void ChangeItem(int id)
    {
        if (UIMenu.Instance.ui == null)
        {
            AudioManager.Instance.PlayEffects(gameObject, "bt");
        }

        StopMove();
        m_shipidselected = id;
        m_target = m_Dicship[m_shipidselected].transform.FindChild("CameraPosition").gameObject;
        InvokeRepeating("MoveToTarget", 0.01f, 0.02f);
        ChangeInfo();
    }

    /// <summary>
    /// 改变战争之船
    /// </summary>
    public void ChangeBattleShip()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        // The saved id is what GetBattleShipId and the list toggle read on the next build.
        PlayerPrefs.SetInt("BattleShip", m_shipidnow);
        m_btbattleship.SetActive(false);
        ShowLevel();
    }

    /// <summary>
    /// 购买船只
    /// </summary>
    public void BuyShip()
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        // If UIShopData.BuyShip refuses, buttons and money stay as they were.
        if (!UIShopData.BuyShip(m_shipidnow))
        {
            return;
        }

        m_btbuyship.SetActive(false);
        InitSelfInfo();
    }

    /// <summary>
    /// 返回当前船只的ID
    /// </summary>
    /// <returns></returns>
    int GetBattleShipId()
    {
        // PlayerPrefs.GetInt returns 0 when the key has never been set.
        return PlayerPrefs.GetInt("BattleShip");
    }

    /// <summary>
    /// 判断当前船是否已购买过，是否开放改为检查等级
    /// </summary>
    /// <returns></returns>
    int GetBuyShipFlag()
    {
        // Reads the per-ship flag stored with the ship id as key; 0, which is also the value for a
        // missing key, means not bought.
        return PlayerPrefs.GetInt(m_shipidnow.ToString());
    }


    /// <summary>
    /// 判断是否已购买船
    /// </summary>
    /// <param name="ship"></param>
    void CheckBuy(DB_Ship ship)
    {
        int level = UILevelData.GetMaxFinish();
        // Below the required level both buttons are hidden; otherwise the battle button is shown,
        // and the buy button only while the ship is not bought.
        if (level < ship.Level)
        {
            m_btbattleship.SetActive(false);
            m_btbuyship.SetActive(false);
        }
        else
        {
            m_btbattleship.SetActive(true);
            if (GetBuyShipFlag() == 0)
            {
                m_btbuyship.SetActive(true);
            }
            else
            {
                m_btbuyship.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 面板向左移
    /// </summary>
    void ChangePtGo()
    {
        // Plays the four side and top tweens in reverse, then forward again after 1 s.
        m_tpleft.Play(false);
        m_tpright.Play(false);
        m_tptop.Play(false);
        m_tptop2.Play(false);


        Invoke("ChangePtBack", 1f);
    }

    /// <summary>
    /// 面板出来
    /// </summary>
    public void PtGo()
    {
        // PtGo plays all seven panel tweens forward, and PtBack plays the same seven in reverse.
        m_tpleft.Play(true);
        m_tpright.Play(true);
        m_tptop.Play(true);
        m_tptop2.Play(true);
        m_tpbottom.Play(true);
        m_tpbottoml.Play(true);
        m_tpbottomr.Play(true);
    }

    /// <summary>
    /// 面板左移
    /// </summary>
    public void PtBack()
    {
        m_tpleft.Play(false);
        m_tpright.Play(false);
        m_tptop.Play(false);
        m_tptop2.Play(false);
        m_tpbottom.Play(false);
        m_tpbottoml.Play(false);
        m_tpbottomr.Play(false);
    }

    /// <summary>
    /// 面板向右移
    /// </summary>
    private void ChangePtBack()
    {
        m_tpleft.Play(true);
        m_tpright.Play(true);
        m_tptop.Play(true);
        m_tptop2.Play(true);
    }

    /// <summary>
    /// 移到目标
    /// </summary>
    void MoveToTarget()
    {
        // Runs every 0.02 s and moves the camera 10% of the remaining distance per tick, stopping
        // once it is closer than 0.1: from 10 units away it stops after 44 moves, about 0.9 s.
        if (Vector3.Distance(m_MainCamera.transform.position, m_target.transform.position) < 0.1f)
        {
            StopMove();
        }
        else
        {
            m_MainCamera.transform.position = Vector3.Lerp(m_MainCamera.transform.position, m_target.transform.position, 0.1f);
        }
    }

    /// <summary>
    /// 停止视角移动
    /// </summary>
    void StopMove()
    {
        CancelInvoke("MoveToTarget");
    }

    //返回战役菜单
    void Des()
    {
        UIMenu.Instance.Show();
    }

    //开启关卡窗口
    void ShowLevel()
    {
        // The level window opens and this one is destroyed 1.2 s later, after the panels slide
        // out.
        PtBack();
        Invoke("OpenLevel", 1.2f);
    }

    void OpenLevel()
    {
        UILevel.Instance.Show();

        Destroy(gameObject);
    }

    public void Closed()  //关闭自身窗口
    {
        AudioManager.Instance.PlayEffects(gameObject, "bt");
        PtBack(); //面板向左移
        // The menu is shown 1.2 s after the panels start sliding out.
        Invoke("Des", 1.2f); //摄像机转回战役菜单
    }

    void DesSelf()
    {
        Destroy(gameObject);
    }

}
