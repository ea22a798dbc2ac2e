using UnityEngine;

/// <summary>
/// Shows and hides the menu's panels. First-level panels sit over the first mask, second-level
/// panels over the second; clicking a mask closes its own level.
/// </summary>
public class PageControl : MonoSingleton<PageControl>
{
    public UIPlayTween leaderboardSelectPanel;
    public UIPlayTween iapPanel;
    public UIPlayTween noMoneyPanel;
    public UIPlayTween rankPanel;
    public MaskPanel firstMask;
    public MaskPanel secondMask;

    public void BringLeaderboardSelectPanel(bool isBringIn)
    {
        leaderboardSelectPanel.Play(isBringIn);
        firstMask.BringIn(isBringIn);
    }

    public void BringIAPPanel(bool isBringIn)
    {
        iapPanel.Play(isBringIn);
        firstMask.BringIn(isBringIn);
    }

    public void BringNoMoneyPanel(bool isBringIn)
    {
        noMoneyPanel.Play(isBringIn);
        secondMask.BringIn(isBringIn);
    }

    public void BringInRankPanel()
    {
        rankPanel.Play(true);
        secondMask.BringIn(true);
    }

    public void BringOutRankPanel()
    {
        rankPanel.Play(false);
        secondMask.BringIn(false);
    }

    public void ClickFirstMask()
    {
        BringLeaderboardSelectPanel(false);
        BringIAPPanel(false);
    }

    public void ClickSecondMask()
    {
        BringNoMoneyPanel(false);
        BringOutRankPanel();
    }

    /// <summary>
    /// The leaderboard select panel's button for the platform leaderboard.
    /// </summary>
    public void ClickPlatformLeaderboard()
    {
        BringLeaderboardSelectPanel(false);
        MonoSingleton<GameCenterLogic>.inst.ShowLeaderBoard();
    }

    /// <summary>
    /// The leaderboard select panel's button for the friends ranking, which RankPanel fills.
    /// </summary>
    public void ClickFriendsRanking()
    {
        BringLeaderboardSelectPanel(false);
        Messenger.Broadcast("ShowRankItems");
    }

    public override void Release()
    {
    }
}
