using UnityEngine;

/// <summary>
/// The player's ship in battle: it sails forward while the move button is held and keeps the
/// counts of its invincibility and torpedoes, its armour and its reload time.
/// </summary>
public class move : MonoBehaviour
{
    public static bool m_press;
    private static float m_armor;
    private static float m_fullarmor;
    private GameObject m_plane;
    private GameObject m_pao;
    private int m_invincible;
    private int m_torpedo;
    private float m_speed;
    private float m_reload;

    void Update()
    {
        if (m_press)
        {
            transform.Translate(Vector3.forward * m_speed * Time.deltaTime);
        }
    }

    public void SetPlane(GameObject plane)
    {
        m_plane = plane;
    }

    public void SetPao(GameObject pao)
    {
        m_pao = pao;
    }

    /// <summary>
    /// Upgrades add to armour and speed and take from the reload time.
    /// </summary>
    public void InitMyship(DB_Ship ship)
    {
        m_invincible = ship.God;
        m_torpedo = ship.Fish;
        m_speed = ship.Speed + UIShopData.GetShipItemValue(ship.ShipId, ItemType.Speed);
        m_fullarmor = ship.Armor + UIShopData.GetShipItemValue(ship.ShipId, ItemType.Armor);
        m_armor = m_fullarmor;
        m_reload = ship.Reload - UIShopData.GetShipItemValueF(ship.ShipId, ItemType.Reload);
    }

    public int GetInvincibleNum()
    {
        return m_invincible;
    }

    public int GetToredoAttackNum()
    {
        return m_torpedo;
    }

    public float GetReload()
    {
        return m_reload;
    }

    //主炮开火，声音在船上
    public void Fire()
    {
        AudioManager.Instance.PlayEffects(m_plane.transform.parent.gameObject, "shipfire");
    }

    //跟踪炮开火
    public void FireFollow()
    {
        AudioManager.Instance.PlayEffects(m_pao, "shipfire");
    }

    public void TorpedoAttack()
    {
        if (m_torpedo > 0)
        {
            m_torpedo--;
        }
    }

    public void StartInvincible()
    {
        if (m_invincible > 0)
        {
            m_invincible--;
        }
    }

    /// <summary>
    /// Remaining armour over full armour.
    /// </summary>
    public static float GetResultStar()
    {
        return m_armor / m_fullarmor;
    }
}
