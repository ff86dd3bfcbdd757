/*
 * Defines the friend presence states and registers them with the AntFarm social service. The
 * constructor builds a fixed list of 15 UserPresence entries, each keyed by a HeroesPresenceKey
 * name and carrying a status message string and flags for chat toasts and challenges.
 * CreateHeroesPresenceMeanings then adds every entry as a custom definition through SocialService.
 * Because the constructor runs before injection sets SocialService, the registration lives in a
 * separate method that must be called afterwards.
 */
using System.Collections.Generic;
using AntFarm;

namespace BravoNor.Social
{
	public class HeroesPresence
	{
		[Inject]
		public SocialService SocialService { private get; set; }

		/// <summary>
		/// Built once in the constructor; readonly prevents reassignment, though the list itself
		/// could still be changed.
		/// </summary>
		private readonly List<UserPresence> HeroesSocialPresences;

		/// <summary>
		/// Builds only data and touches no injected member, since SocialService is not yet set
		/// while the constructor runs.
		/// </summary>
		public HeroesPresence()
		{
			HeroesSocialPresences = new List<UserPresence>
				{
					new UserPresence
					{
						// StatusID is the enum member's name, so renaming a member changes the
						// registered ID. Every entry is online. Default, Busy, OpeningPacks,
						// EndOfGameRewardFlow and Store disable both chat toasts and challenges;
						// the three PvP game states allow chat toasts but not challenges; the
						// other seven entries allow both. PvpSelectScreen reuses the landing
						// message and the last three reuse the busy message.
						StatusID = HeroesPresenceKey.Default.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_ONLINE",
						CanChatToast = false,
						Challengeable = false,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.Busy.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_BUSY",
						CanChatToast = false,
						Challengeable = false,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.DeckEditor.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_DECKEDITOR",
						CanChatToast = true,
						Challengeable = true,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.GamePve.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVE",
						CanChatToast = true,
						Challengeable = true,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.GamePvePlant.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVE_PLANT",
						CanChatToast = true,
						Challengeable = true,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.GamePveZombie.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVE_ZOMBIE",
						CanChatToast = true,
						Challengeable = true,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.GamePvp.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVP",
						CanChatToast = true,
						Challengeable = false,
						IsOnline = true
					},
                    new UserPresence
                    {
                        StatusID = HeroesPresenceKey.GamePvpCasual.ToString(),
                        LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVP_CASUAL",
                        CanChatToast = true,
                        Challengeable = false,
                        IsOnline = true
                    },
                    new UserPresence
                    {
                        StatusID = HeroesPresenceKey.GamePvpRanked.ToString(),
                        LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVP_RANKED",
                        CanChatToast = true,
                        Challengeable = false,
                        IsOnline = true
                    },
                    new UserPresence
					{
						StatusID = HeroesPresenceKey.Collection.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_COLLECTION",
						CanChatToast = true,
						Challengeable = true,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.LandingScreen.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_LANDING",
						CanChatToast = true,
						Challengeable = true,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.PvpSelectScreen.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_LANDING",
						CanChatToast = true,
						Challengeable = true,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.OpeningPacks.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_BUSY",
						CanChatToast = false,
						Challengeable = false,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.EndOfGameRewardFlow.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_BUSY",
						CanChatToast = false,
						Challengeable = false,
						IsOnline = true
					},
					new UserPresence
					{
						StatusID = HeroesPresenceKey.Store.ToString(),
						LocalizedStatusMessage = "FRIEND_PRESENCE_BUSY",
						CanChatToast = false,
						Challengeable = false,
						IsOnline = true
					},
				};
		}

		/// <summary>
		/// Adds the entries in list order; each call passes all 15 definitions again.
		/// </summary>
		public void CreateHeroesPresenceMeanings()
		{
			for (int i = 0; i < HeroesSocialPresences.Count; ++i)
			{
				SocialService.PresenceAddCustomDefinition(HeroesSocialPresences[i]);
			}
		}
	}
}
