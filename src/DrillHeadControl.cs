/*
 * Drill-head unit that loads its stats from the player's drill level, plays its animation and gets
 * a triangular edge collider. On Init it starts its sound, sets the contact damage that Tile reads
 * while touching it, and adds its heat to the driller.
 */
using UnityEngine;

public class DrillHeadControl : UnitBase
{

    public tk2dSpriteAnimator animator;

    private AudioSource audioSource;
    public int damage;

    private int heat;

    private EdgeCollider2D m_edgeCollider;


    protected override void OnAwake()
    {
        base.OnAwake();
        animator.Play(property.spriteName);

        m_edgeCollider = GetComponent<EdgeCollider2D>();
        m_edgeCollider.points = new Vector2[] { new Vector2(-0.5f, 0.5f), new Vector2(0f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
    }

    void Update()
    {
        if (MonoSingleton<MainGameLogic>.inst.PauseMainGame)
        {
            return;
        }
    }

    protected override void Init()
    {
        GetComponent<AudioSource>().Play();
        // The flat 30 is subtracted back out by the impact formula in Tile.OnTriggerEnter2D.
        damage = (property as DrillProperty).damage + 30;
        heat = (property as DrillProperty).heat;

        m_driller.AddHeat(heat);
    }

    protected override void InitProperty()
    {
        property = MonoSingleton<LoadData>.inst.GetUnitProperty(UnitNames.DrillHead, MonoSingleton<PlayerInfo>.inst.player.DrillLevel);
    }
}
