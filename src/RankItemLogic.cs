using UnityEngine;

/// <summary>
/// One leaderboard row: its avatar and its bound context.
/// </summary>
public class RankItemLogic : MonoBehaviour
{
    public UITexture avatar;
    public NguiRootContext View;
    public RankItem Context;

    void Awake()
    {
        Context = new RankItem();
        View.SetContext(Context);
    }
}
