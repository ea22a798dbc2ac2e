using UnityEngine;

/// <summary>
/// The driller: it carries the equipped drill head, moves down along its heading, turns with the
/// arrow buttons and the tilt, and heats up while it runs.
/// </summary>
public class DrillerControl : MonoBehaviour
{
    public float MaxHeat = 100f;
    public float CurrentHeat;
    public AudioClip CollectOreSound;
    public float TurnSpeed = 90f;
    public float MaxAngle = 90f;

    float speed;
    float maxSpeed = 1f;
    float heatPerSecond;
    float coldPerSecond;
    float angle;
    bool turnLeft;
    bool turnRight;
    bool isPlayerDestroy;

    public float VelocityPercent
    {
        get { return speed / maxSpeed; }
    }

    /// <summary>
    /// Whole units below y 0.
    /// </summary>
    public int Depth
    {
        get { return Mathf.Max(0, Mathf.FloorToInt(-transform.position.y)); }
    }

    void Awake()
    {
        Messenger<bool>.AddListener("TurnLeft", TurnLeft);
        Messenger<bool>.AddListener("TurnRight", TurnRight);
        Messenger.AddListener("PlayerDestroy", PlayerDestroy);
        Messenger.AddListener("Revive", Revive);
    }

    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("TurnLeft", TurnLeft);
        Messenger<bool>.RemoveListener("TurnRight", TurnRight);
        Messenger.RemoveListener("PlayerDestroy", PlayerDestroy);
        Messenger.RemoveListener("Revive", Revive);
    }

    void Start()
    {
        // The engine's force sets the top speed: force 10 is one unit a second.
        EngineProperty engine = MonoSingleton<PlayerInfo>.inst.GetCurrentProperty(UnitNames.Engine) as EngineProperty;
        maxSpeed = engine.force / 10f;
        AddHeat(engine.heat);
        FridgeProperty fridge = MonoSingleton<PlayerInfo>.inst.GetCurrentProperty(UnitNames.Fridge) as FridgeProperty;
        coldPerSecond = fridge.cold;

        GameObject head = MonoSingleton<PoolManager>.inst.GetObject("DrillHead");
        head.transform.parent = transform;
        head.transform.localPosition = new Vector3(0, -1f, 0);
        head.transform.localRotation = Quaternion.identity;
        head.GetComponent<UnitBase>().AttachTo(this);
    }

    void Update()
    {
        if (MonoSingleton<MainGameLogic>.inst.PauseMainGame || isPlayerDestroy)
        {
            return;
        }
        FlightAcceleration.OnUpdate();
        float turn = FlightAcceleration.currentAcceleration.x;
        if (turnLeft)
        {
            turn -= 1f;
        }
        if (turnRight)
        {
            turn += 1f;
        }
        // A positive angle turns the heading, the driller's local down, toward +x.
        angle = Mathf.Clamp(angle + turn * TurnSpeed * Time.deltaTime, -MaxAngle, MaxAngle);
        transform.localEulerAngles = new Vector3(0, 0, angle);

        speed = Mathf.Min(speed + maxSpeed * Time.deltaTime, maxSpeed);
        transform.Translate(Vector3.down * (speed * Time.deltaTime));

        CurrentHeat = Mathf.Clamp(CurrentHeat + (heatPerSecond - coldPerSecond) * Time.deltaTime, 0, MaxHeat);
    }

    /// <summary>
    /// Adds a unit's heat per second.
    /// </summary>
    public void AddHeat(int heat)
    {
        heatPerSecond += heat;
    }

    public void AddOre(int value)
    {
        MonoSingleton<PlayerInfo>.inst.player.Gold += (int)(value * MonoSingleton<LoadData>.inst.GetGoldRatio(Depth));
    }

    void TurnLeft(bool isPress)
    {
        turnLeft = isPress;
    }

    void TurnRight(bool isPress)
    {
        turnRight = isPress;
    }

    void PlayerDestroy()
    {
        isPlayerDestroy = true;
        speed = 0;
    }

    void Revive()
    {
        CurrentHeat = 0;
        isPlayerDestroy = false;
    }
}
