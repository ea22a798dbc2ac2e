/*
 * Fills and shows the ranking list. In Start, RankPanel collects the RankItemLogic of each grid
 * child. When a "ShowRankItems" message arrives, it rewrites the bound RankItem of the first ten
 * entries and asks the page controller to bring the panel in. RankPanelContext's close and log-out
 * buttons both call BringOutRankPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;

	public class RankPanelContext : Context
	{
		readonly Collection<RankItem> _privateRankCollection = new Collection<RankItem>();
		public Collection<RankItem> RankCollection
		{
		    get { return _privateRankCollection; }
		}
		
        public void OnClick_Close()
        {
            MonoSingleton<PageControl>.inst.BringOutRankPanel();
        }

        public void OnClick_LogOut()
        {
            MonoSingleton<PageControl>.inst.BringOutRankPanel();
        }

        public void OnClick_InviteFriends()
        {
        }
    }
	
	public class RankPanel : MonoBehaviour
	{
		public NguiRootContext View;
		public RankPanelContext Context;

        /// <summary>
        /// Built in Start in grid child order. ShowRankItems indexes the first ten entries, so the
        /// grid needs at least ten children that carry a RankItemLogic.
        /// </summary>
        public List<RankItemLogic> rankItemLogics = new List<RankItemLogic>();
        public UIGrid grid;

		void Awake()
		{
		    Context = new RankPanelContext();
		    View.SetContext(Context);

            Messenger.AddListener("ShowRankItems",ShowRankItems);
            Messenger<int>.AddListener("ShowAvatar",ShowAvatar);
		}

        void OnDestroy()
        {
            Messenger.RemoveListener("ShowRankItems",ShowRankItems);
            Messenger<int>.RemoveListener("ShowAvatar",ShowAvatar);
        }

        void Start()
        {
            // Cleared so that only the grid's children are listed, whatever was assigned in the
            // inspector.
            rankItemLogics.Clear();
            var childList = grid.GetChildList();
            foreach (var t in childList)
            {
                rankItemLogics.Add(t.GetComponent<RankItemLogic>());
            }
        }

        private void ShowRankItems()
        {
            var bFind = false;
            // Only slots below this count get player data. With 1, slot 0 gets the fixed values
            // and slots 1 to 9 show the invitation text.
            var friends = 1;
            for (var i = 0; i < 10; i++)
            {
                // Clears any avatar texture left over from an earlier fill.
                rankItemLogics[i].avatar.mainTexture = null;

                RankItem item = rankItemLogics[i].Context;
                if (i < friends)
                {
                    item.userId = "id";
                    item.Name = "name";
                    item.Score = 1 + " m";
                }
                else
                {
                    item.Name = "Invite Friends";
                    item.Score = string.Empty;
                }

                // The slot whose userId is "id" gets the own-row background. Every other slot gets
                // the other-player background.
                if (item.userId == "id" )
                {
                    bFind = true;
                    item.BackSpriteName = "paihanbangdiban_ziji";
                    Debug.Log("item.userId:" + item.userId);
                }
                else
                {
                    item.BackSpriteName = "paihanbangdiban_bieren";
                }
                // Rank numbers are 1-based: slot 0 shows 1 and slot 9 shows 10.
                item.Index = i + 1;
            }

            MonoSingleton<PageControl>.inst.BringInRankPanel();
        }

        private void Update()
        {

        }

        private void ShowAvatar(int index)
        {

        }


    }
