/*
 * Drives the in-battle HUD. On start it spawns the player's ship under m_PlayerParent, hands the
 * ship's plane and follow-gun children to the move logic, and sets the invincibility and torpedo
 * counters and button visibility from that logic. After two seconds it hides the loading panel and
 * slides the HUD in. EndGame reverses this and loads the menu scene. Each fire button starts a
 * cooldown that drains its sprite's fill every 0.02 s through InvokeRepeating, and all of them
 * take their step from mReload.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIPlayWindow : MonoBehaviour {
    /// <summary>
    /// Fill drained from the main fire sprite per 0.02 s tick; both ship setup paths overwrite it
    /// with ChangeUnit of the ship's reload.
    /// </summary>
    private float mReload = 1.0f;
	public move m_logic;
	public UISprite m_spfire;
	public UISprite m_spfirefollow;
	public UISprite m_spfireTorpedo;
	public UISprite m_spfireInvincible;
	public TweenPosition m_tp1;
	public TweenPosition m_tp2;
	public GameObject m_loading;
	public GameObject m_map;
	public GameObject m_PlayerParent;
	public List<Material> m_SkyBox;
	public Skybox m_camerabox;
	public GameObject mInvincibleButtom;
	private float mCurrentTime;
	public UILabel mLabel;
	public UILabel mTorpedoLabel;
	public GameObject mTorpedoButton;
    public GameObject FollowFireButton;
	public UILabel m_enemy;
    void Start()
    {
		UIPlay.Instance.ui = this;
	    AssetManager.ReleaseAllAsset();

        // The tutorial scene uses a fixed ship instead of the one saved in PlayerPrefs.
        if (Application.loadedLevelName != "guide")
        {
            InitPlayerShip();
        }
        else {
            InitPlayerShipGuide();
        }
        
		EnemyData.InitDayRefrensh();
		InitSkyBox();
		RandomMusic();
        // The HUD stays behind the loading panel for two seconds before StartGame reveals it.
        Invoke("StartGame", 2);
		ChangeEnemy();
    }
	
	private void RandomMusic()
	{
		// Integer Range excludes the upper bound, so this yields 0, 1 or 2 and each track is
		// equally likely.
		int kind = UnityEngine.Random.Range(0,3);
		if(kind == 0){
			AudioManager.Instance.PlayMusic("play");
		}
		else if(kind == 1){
			AudioManager.Instance.PlayMusic("bg1");
		}
		else if(kind == 2){
			AudioManager.Instance.PlayMusic("bg2");
		}
	}
	
	private void StartGame()
	{
		m_loading.SetActive(false);
		// Play(true) runs the tweens forward; EndGame runs them backward with false.
		m_tp1.Play(true);
		m_tp2.Play(true);
		m_map.SetActive(true);
	}
	
	
	public void ChangeEnemy()
	{
		m_enemy.text = "Target : " + NewEnemy.m_Count + "/" + NewEnemy.m_daycount;
	}
	
	public void BtPress()
	{
		// Static flag, so it is shared by every move instance rather than set on m_logic.
		move.m_press = true;
	}
	
	public void BtRelease()
	{
		move.m_press = false;
	}
	
	private void InitSkyBox()
	{
		// An empty list makes Range return 0, and indexing the list then throws.
		int kind = UnityEngine.Random.Range(0,m_SkyBox.Count);
		m_camerabox.material = m_SkyBox[kind];
	}
	
	private void InitPlayerShip()
	{
		// GetInt returns 0 when no ship was saved; GetShipById throws if that id has no entry.
		int id = PlayerPrefs.GetInt("BattleShip");
		DB_Ship data = UIShopData.GetShipById(id);
		
		GameObject ship = AssetManager.Instantiate(data.GameAssetPath);
		ship.name = data.ShipName;
		// Assigning a parent keeps the world pose, so the prefab's own local scale and position
		// are saved here and restored after reparenting, then raised 10 units on y.
		Vector3 defaultScale = ship.transform.localScale;
		Vector3 defaultPostion = ship.transform.localPosition;
		
		ship.transform.parent = m_PlayerParent.transform;
		ship.transform.localScale = defaultScale;
		ship.transform.localPosition = defaultPostion + new Vector3(0, 10, 0);
		
		// FindChild returns null for a missing child, so a ship prefab without PlaneBirth or
		// FollowPao fails here with a NullReferenceException.
		GameObject plane = ship.transform.FindChild("PlaneBirth").gameObject;
        GameObject followPao = ship.transform.FindChild("FollowPao").gameObject;
		m_logic.SetPlane(plane);
        m_logic.SetPao(followPao);
		
		m_logic.InitMyship(data);
		
		mLabel.text = m_logic.GetInvincibleNum().ToString();
        mReload = m_logic.GetReload();
        mReload = ChangeUnit(mReload);
		
		mTorpedoLabel.text = m_logic.GetToredoAttackNum().ToString();
		
	    if (m_logic.GetToredoAttackNum() >0)
	    {
	        mTorpedoButton.SetActive(true);
	    }
	    else
	    {
	        mTorpedoButton.SetActive(false);
	    }
		
		if(m_logic.GetInvincibleNum() >0){
			mInvincibleButtom.SetActive(true);
		}
		else{
			mInvincibleButtom.SetActive(false);
		}

        // This only hides the follow-fire button; for a ship with missiles the button keeps
        // whatever state the scene gave it.
        if (data.Missile <= 0)
        {
            FollowFireButton.SetActive(false);
        }
	}

    /// <summary>
    /// Turns a reload time in seconds into the fill removed per 0.02 s tick: a 2 s reload gives
    /// 0.01, so the main fire sprite empties after 100 ticks, about 2 s.
    /// </summary>
    private float ChangeUnit(float _time)
    {
        return 0.02f / _time;
    }

    private void InitPlayerShipGuide()
    {
        // The guide scene always uses ship id 99, whatever ship the player saved.
        int id = 99;
        DB_Ship data = UIShopData.GetShipById(id);

        GameObject ship = AssetManager.Instantiate(data.GameAssetPath);
        ship.name = data.ShipName;
        Vector3 defaultScale = ship.transform.localScale;
        Vector3 defaultPostion = ship.transform.localPosition;

        ship.transform.parent = m_PlayerParent.transform;
        ship.transform.localScale = defaultScale;
        ship.transform.localPosition = defaultPostion + new Vector3(0, 10, 0);

        GameObject plane = ship.transform.FindChild("PlaneBirth").gameObject;
        GameObject followPao = ship.transform.FindChild("FollowPao").gameObject;
        m_logic.SetPlane(plane);
        m_logic.SetPao(followPao);

        m_logic.InitMyship(data);

        mLabel.text = m_logic.GetInvincibleNum().ToString();
        mTorpedoLabel.text = m_logic.GetToredoAttackNum().ToString();
        mReload = m_logic.GetReload();
        mReload = ChangeUnit(mReload);

        if (m_logic.GetToredoAttackNum() > 0)
        {
            mTorpedoButton.SetActive(true);
        }
        else
        {
            mTorpedoButton.SetActive(false);
        }

        if (m_logic.GetInvincibleNum() > 0)
        {
            mInvincibleButtom.SetActive(true);
        }
        else
        {
            mInvincibleButtom.SetActive(false);
        }

        if (data.Missile <= 0)
        {
            FollowFireButton.SetActive(false);
        }
    }

	public void Pause(){
		UIPause.Instance.Show();
	}
	
	
	public void EndGame(){
		// Hides the map and reverses the tweens, shows the loading panel at 1 s and switches scene
		// at 2 s, so the panel is up before the load starts.
		m_map.SetActive(false);
		m_tp1.Play(false);
		m_tp2.Play(false);
		Invoke("ShowLoading",1f);
		Invoke("BackMenu", 2f);
	}
	
	private void ShowLoading()
	{
		m_loading.SetActive(true);
	}
	
	private void BackMenu()
	{
        Application.LoadLevel("Sence_Menu");
	}
	
	public void Fire(){
		m_logic.Fire();
		// Refilling the sprite and enabling its collider starts the cooldown. CancelInvoke runs
		// first so two timers never drain the same sprite at double speed.
		m_spfire.fillAmount = 1;
		m_spfire.collider.enabled = true;
        CancelInvoke("StartCollFire");
        InvokeRepeating("StartCollFire",0.01f,0.02f);
	}
	
	public void FireFollow()
    {
	    m_logic.FireFollow();
		m_spfirefollow.fillAmount = 1;
		m_spfirefollow.collider.enabled = true;
		CancelInvoke("StartCollFireFollow");
		InvokeRepeating("StartCollFireFollow",0.01f,0.02f);
	}
	
	public void Torpedo()
    {
	    m_spfireTorpedo.fillAmount = 1;
	    m_spfireTorpedo.collider.enabled = true;
		m_logic.TorpedoAttack();
	    int num = m_logic.GetToredoAttackNum();
		mTorpedoLabel.text = num.ToString();
		CancelInvoke("StartTorpedo");
	    // The button is hidden once the last torpedo is used, but the countdown still runs so the
	    // collider is released.
	    if (num <= 0)
	    {
	        mTorpedoButton.SetActive(false);
	    }
        InvokeRepeating("StartTorpedo", 0.01f, 0.02f);
	}
	
	private void StartTorpedo()
	{
	    if (m_spfireTorpedo.fillAmount > 0)
	    {
			// Half the main step, so torpedo and follow fire take twice the reload time: with a 2
			// s reload, 0.005 per tick gives 200 ticks, about 4 s.
			m_spfireTorpedo.fillAmount -= (mReload/2);
	    }
		else
		{
			m_spfireTorpedo.collider.enabled = false;
			CancelInvoke("StartTorpedo");
		}
	}
	
	public void Invincible()
    {
	    mCurrentTime = 0;
	    m_spfireInvincible.fillAmount = 1;
	    m_spfireInvincible.collider.enabled = true;
		m_logic.StartInvincible();
		int num = m_logic.GetInvincibleNum();
		mLabel.text = num.ToString();
	    if(num<=0){
			mInvincibleButtom.SetActive(false);
		}
		CancelInvoke("StartInvincible");
		InvokeRepeating("StartInvincible",0.01f,0.02f);
	}
	
	private void StartInvincible()
	{
	    if (m_spfireInvincible.fillAmount > 0)
	    {
			// Fixed step that ignores reload: 1000 ticks of 0.001 at 0.02 s each, about 20 s of
			// cooldown.
			m_spfireInvincible.fillAmount -= 0.001f;
	    }
		else
		{
			m_spfireInvincible.collider.enabled = false;
			CancelInvoke("StartInvincible");
		}
	}
	
	private void StartCollFire()
	{
	    if (m_spfire.fillAmount > 0)
	    {
	        m_spfire.fillAmount -= mReload;
	    }
		else
		{
			// Fill can step below zero on the last tick; the else branch then runs on the next
			// tick to disable the collider and stop the timer.
			m_spfire.collider.enabled = false;
			CancelInvoke("StartCollFire");
		}
	}
	
	private void StartCollFireFollow()
	{
	    if (m_spfirefollow.fillAmount > 0)
	    {
	        m_spfirefollow.fillAmount -= (mReload/2);
	    }
		else
		{
			m_spfirefollow.collider.enabled = false;
			CancelInvoke("StartCollFireFollow");
		}
	}
	
	public void Closed(){
		// Destroying the HUD object also stops any pending Invoke calls on this component.
		Destroy(this.gameObject);
	}
}
