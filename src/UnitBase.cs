using UnityEngine;

/// <summary>
/// A unit fitted to the driller. Its property is read on Awake; Init runs once the driller
/// attaches it.
/// </summary>
public abstract class UnitBase : MonoBehaviour
{
    public UnitProperyBase property;
    protected DrillerControl m_driller;

    void Awake()
    {
        OnAwake();
    }

    protected virtual void OnAwake()
    {
        InitProperty();
    }

    protected abstract void InitProperty();

    protected abstract void Init();

    public void AttachTo(DrillerControl driller)
    {
        m_driller = driller;
        Init();
    }
}
