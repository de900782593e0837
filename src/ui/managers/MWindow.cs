/*
 * Opens the game's popup windows through one static stack and reports each opening as a statistics
 * event. Each public helper builds one window and optionally clears the stack first with PopAll,
 * so the new window is the only one open. It then hands the window to Push, which gives it a
 * 1-based depth and records it in WinStack, and most helpers then call StatEvents.Show.Window with
 * a name and, where useful, the id of the shown item. Pop and PopAll close windows from the top or
 * all at once, and InitSpam links an empty stack to SpamManager. RubiesPurchased goes through
 * Queued, which holds its popup until ReadyLoad sets Ready and replays held actions in arrival
 * order.
 */
using System;
using System.Collections.Generic;
using api;
using static api.R;
using coregame.pvp;
using state;
using state.equip;
using state.items;
using state.promo;
using state.reject;
using system;
using system.localization;
using ui.layout;
using ui.layout.windows;
using ui.layout.windows.ahoy;
using ui.layout.windows.arena;
using ui.layout.windows.buy;
using ui.layout.windows.chat;
using ui.layout.windows.clans;
using ui.layout.windows.collection;
using ui.layout.windows.config;
using ui.layout.windows.equipment;
using ui.layout.windows.journal;
using ui.layout.windows.lawka;
using ui.layout.windows.lootbox;
using ui.layout.windows.promo;
using ui.layout.windows.reward;
using ui.layout.windows.userinfo;
using ui.managers.spam;
using ui.scene;
using utils.lang;
using utils.SimpleJSON;

namespace ui.managers
{
    public static class MWindow
    {
        /// <summary>
        /// Actions held back by Queued while Ready is false, drained first-in first-out by
        /// ReadyLoad; in this class only RubiesPurchased feeds it.
        /// </summary>
        private static readonly Queue<Action> _queuedPopups = new Queue<Action>();
        /// <summary>
        /// Starts false, so Queued defers; this class sets it only in ReadyLoad and never clears
        /// it.
        /// </summary>
        public static bool Ready;

        /// <summary>
        /// Ready is set before draining, so an action that reaches Queued again while running is
        /// invoked at once rather than added back to the queue being drained. Null entries are
        /// skipped by the ?.Invoke.
        /// </summary>
        public static void ReadyLoad()
        {
            Ready = true;
            if (_queuedPopups.Count > 0)
            {
                while (_queuedPopups.Count > 0)
                {
                    var queued = _queuedPopups.Dequeue();
                    queued?.Invoke();
                }
            }
        }

        /// <summary>
        /// PlayerInfo, Team and Lawka all clear the stack and open the same TeamWnd, differing only
        /// in the constructor argument (0, 1 and 3) and the event name logged.
        /// </summary>
        public static void PlayerInfo()
        {
            PopAll();
            Push(new TeamWnd(0));
            system.stat.StatEvents.Show.Window("PlayerInfo");
        }

        public static void Team()
        {
            PopAll();
            Push(new TeamWnd(1));
            system.stat.StatEvents.Show.Window("Team");
        }

        /// <summary>
        /// popAll defaults to true; passing false opens the equipment window above whatever is
        /// already stacked. hero.TypeId is read for the event, so hero must not be null.
        /// </summary>
        public static void HeroInfo(SHero hero, bool popAll = true)
        {
            if (popAll) PopAll();
            Push(new EquipmentWindow(hero));

            system.stat.StatEvents.Show.Window("HeroInfo",
                new Dictionary<string, object> { { "heroId", hero.TypeId } }
            );
        }

        /// <summary>
        /// From here down to NewShip none of the helpers call PopAll, so each window opens above
        /// any window already shown and gets the next depth.
        /// </summary>
        public static void PlayerLevelUp()
        {
            Push(new AhoyPlayerLevel());
            system.stat.StatEvents.Show.Window("PlayerLevelUp",
                new Dictionary<string, object>()
            );
        }

        public static void LevelUp(SHero hero)
        {
            Push(new AhoyLevelUp(hero));
            system.stat.StatEvents.Show.Window("HeroLevelUp",
                new Dictionary<string, object> { { "heroId", hero.TypeId } }
            );
        }

        public static void MasteryUp(SHero hero)
        {
            Push(new AhoyMasteryUp(hero));
            system.stat.StatEvents.Show.Window("MasteryUp",
                new Dictionary<string, object> { { "heroId", hero.TypeId } }
            );
        }

        public static void ColLevelUp(SCollection col)
        {
            Push(new AhoyColLevelUp(col));
            system.stat.StatEvents.Show.Window("ColLevelUp",
                new Dictionary<string, object> { { "collectionId", col.TypeId } }
            );
        }

        public static void SkillUp(SSkill skill)
        {
            Push(new AhoySkillUp(skill));
            system.stat.StatEvents.Show.Window("SkillUp",
                new Dictionary<string, object> { { "skillId", skill.TypeId } }
            );
        }

        /// <summary>
        /// handler is only passed on to AhoyQuestCompleted; this method never invokes it.
        /// </summary>
        public static void QuestComplete(SQuest quest, Action handler)
        {
            Push(new AhoyQuestCompleted(quest, handler));
            system.stat.StatEvents.Show.Window("QuestCompleted",
                new Dictionary<string, object> { { "questId", quest.TypeId } }
            );
        }

        /// <summary>
        /// DailyQuestComplete and DailyQuestRewardsInfo both log under "QuestCompleted" with no
        /// parameters, the same name QuestComplete uses with a questId.
        /// </summary>
        public static void DailyQuestComplete(List<RewardItem> rewards)
        {
            Push(new AhoyDailyQuestCompleted(rewards));
            system.stat.StatEvents.Show.Window("QuestCompleted",
                new Dictionary<string, object>()
            );
        }

        public static void DailyQuestRewardsInfo(List<Pair<int, int>> rewards, L title)
        {
            Push(new DailyQuestRewardsInfo(rewards, title));
            system.stat.StatEvents.Show.Window("QuestCompleted",
                new Dictionary<string, object>()
            );
        }

        public static void NewPirate(SHero hero)
        {
            Push(new AhoyNewPirate(hero));
            system.stat.StatEvents.Show.Window("NewPirate",
                new Dictionary<string, object> { { "heroId", hero.TypeId } }
            );
        }

        public static void NewShip()
        {
            Push(new AhoyNewShip());
            system.stat.StatEvents.Show.Window("NewShip",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// The window comes from InfoWindowUtils rather than a constructor, and the event logs both
        /// the blocked item and missingResource.Item's id, so that Item must be set.
        /// </summary>
        public static void MissingMasteryOrLevel(Item masteryOrLevel, RejectEntry missingResource)
        {
            Push(InfoWindowUtils.MasteryOrLevelMissingResource(masteryOrLevel, missingResource));
            system.stat.StatEvents.Show.Window("MissingMasteryOrLevel",
                new Dictionary<string, object> { { "itemId", masteryOrLevel.TypeId }, {"reqId", missingResource.Item.TypeId} }
            );
        }
        
        public static void SkillInfo(SSkill skill)
        {
            Push(InfoWindowUtils.SkillInfo(skill));
            system.stat.StatEvents.Show.Window("SkillInfo",
                new Dictionary<string, object> { { "skillId", skill.TypeId }}
            );
        }

        /// <summary>
        /// targetY defaults to 0 and goes straight to the Tooltip; the event records text.Key, so
        /// text must not be null.
        /// </summary>
        public static void Tooltip(L text, double targetY = 0)
        {
            Push(new Tooltip(text, targetY));
            system.stat.StatEvents.Show.Window("Tooltip",
                new Dictionary<string, object> { { "text", text.Key } }
            );
        }
        
        public static void SkillRequiredResource(SSkill skill, RejectEntry missingResource)
        {
            Push(InfoWindowUtils.SkillRequiredResource(skill, missingResource));
            system.stat.StatEvents.Show.Window("SkillRequiredResource",
                new Dictionary<string, object> { { "skillId", skill.TypeId }, {"reqId", missingResource.Item.TypeId} }
            );
        }

        /// <summary>
        /// left goes to the window builder and is also logged, so the event distinguishes the two
        /// variants.
        /// </summary>
        public static void MissingForCollection(RejectEntry missingResource, bool left)
        {
            Push(InfoWindowUtils.ShowCollectionMissingResource(missingResource, left));
            system.stat.StatEvents.Show.Window("MissingForCollection",
                new Dictionary<string, object> { { "missingId", missingResource.Item.TypeId }, {"left", left} }
            );
        }

        /// <summary>
        /// Reuses the collection missing-resource window for a hero: the entry is built from the
        /// hero tier's TierResource and the Amount of the first element of the hero's Cost, so Cost
        /// needs at least one entry, and left is fixed at false.
        /// </summary>
        public static void MissingForHero(SHero hero)
        {
            var missingResource = new RejectEntry(hero.Tier.TierResource, hero.LibItem.Cost[0].Amount);
            Push(InfoWindowUtils.ShowCollectionMissingResource(missingResource, false));
                    
            system.stat.StatEvents.Show.Window("MissingForHero",
                new Dictionary<string, object> { { "heroId", hero.TypeId } }
            );
        }
        
        /// <summary>
        /// Clears the stack and opens the restore window without logging an event; UpdateWindow and
        /// InitError also log nothing.
        /// </summary>
        public static void RestoreMap(SStage stage)
        {
            PopAll();
            Push(new RestoreMapWindow(stage));
        }

        public static void MissionPreview(SMission mission)
        {
            PopAll();
            Push(new MissionWindow(mission));
            
            system.stat.StatEvents.Show.Window("MissionPreview",
                new Dictionary<string, object> { { "missionId", mission.TypeId } }
            );
        }

        /// <summary>
        /// Dispatches on the runtime type: a SStageSlot opens SlotPreview with team false, and
        /// anything else is cast to SMission, so an item of a third type throws
        /// InvalidCastException, while a null item passes the cast and fails later on
        /// mission.TypeId.
        /// </summary>
        public static void SlotOrMissionPreview(Item item)
        {
            if (item is SStageSlot slot)
            {
                SlotPreview(slot, false);
            }
            else
            {
                MissionPreview((SMission)item);
            }
        }

        /// <summary>
        /// team is only passed to MissionWindow; both preview methods clear the stack first, so the
        /// mission window opens alone at depth 1.
        /// </summary>
        public static void SlotPreview(SStageSlot slot, bool team)
        {
            PopAll();
            Push(new MissionWindow(slot, team));
            
            system.stat.StatEvents.Show.Window("SlotPreview",
                new Dictionary<string, object> { { "slotId", slot.TypeId } }
            );
        }

        /// <summary>
        /// Victory and Defeat stack result windows over the current ones; rewards, goals and ids go
        /// to the windows, while the logged events carry no parameters.
        /// </summary>
        public static void Victory(List<Pair<int, int>> rewards, List<Pair<int,int>> bonus, int missionId, int attemptId)
        {
            Push(new AhoyVictory(rewards, bonus, missionId, attemptId));
            
            system.stat.StatEvents.Show.Window("MissionVictory",
                new Dictionary<string, object>()
            );
        }

        public static void Defeat(List<Objective> goals, int missionId)
        {
            Push(new AhoyDefeat(goals, missionId));
            
            system.stat.StatEvents.Show.Window("MissionDefeat",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// hideAll defaults to true and clears the stack before the food window opens;
        /// BuyArenaTokens and BuyGold never clear, so those purchase windows always open on top.
        /// </summary>
        public static void BuyFood(bool hideAll = true)
        {
            if (hideAll) PopAll();
            Push(new BuyFood());
            
            system.stat.StatEvents.Show.Window("BuyFood");
        }

        public static void BuyArenaTokens()
        {
            Push(new BuyArenaToken());

            system.stat.StatEvents.Show.Window("BuyArenaToken");
        }

        public static void BuyGold(int required)
        {
            Push(new BuyGold(required));
            system.stat.StatEvents.Show.Window("BuyGold");
        }

        public static void Collection(SCollection item)
        {
            PopAll();
            Push(new CollectionWindow(item));

            system.stat.StatEvents.Show.Window("Collection",
                new Dictionary<string, object> { { "collectionId", item.TypeId } }
            );
        }

        public static void UpdateWindow()
        {
            PopAll();
            Push(new UpdateWindow());
        }

        /// <summary>
        /// Stacks the error window over the current ones with no event; title and msg default to
        /// null and, like action, are passed to the window as they are.
        /// </summary>
        public static void InitError(Action action, L title = null, L msg = null)
        {
            Push(new InitErrorWindow(action, title, msg));
        }

        /// <summary>
        /// Closes every popup and resets the main view to the village with the default header and
        /// the village navigation footer before pushing the error window, so the error opens at
        /// depth 1 over the village screen whatever was showing when the call failed.
        /// </summary>
        public static void RpcError(RpcError error)
        {
            PopAll();
            MMain.Village();
            MHeader.Default();
            MFooter.Navigation(NavigationKind.InVillage);
            Push(new ErrorWindow(error));

            system.stat.StatEvents.Show.Window("RpcError",
                new Dictionary<string, object>()
            );
        }

        public static void Config()
        {
            PopAll();
            Push(new ConfigWindow());

            system.stat.StatEvents.Show.Window("Config",
                new Dictionary<string, object>()
            );
        }

        public static void Language()
        {
            Push(new LanguageWindow());
            system.stat.StatEvents.Show.Window("Language",
                new Dictionary<string, object>()
            );
        }

        public static void ChangeName()
        {
            Push(new ChangeNameWindow());
            system.stat.StatEvents.Show.Window("ChangeName",
                new Dictionary<string, object>()
            );
        }
        
        /// <summary>
        /// Quests, DailyQuests and DailyBonus open the same QuestsWindow on different tabs; the
        /// first two clear the stack and share the "Quests" event name, while DailyBonus stacks on
        /// top and logs its own name.
        /// </summary>
        public static void Quests()
        {
            PopAll();
            Push(new QuestsWindow(QuestsWindow.QuestsTabMain));
            system.stat.StatEvents.Show.Window("Quests",
                new Dictionary<string, object>()
            );
        }

        public static void DailyQuests()
        {
            PopAll();
            Push(new QuestsWindow(QuestsWindow.QuestsTabDailyQuests));
            system.stat.StatEvents.Show.Window("Quests",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// Runs action at once when Ready is set, otherwise queues it for ReadyLoad; anything the
        /// deferred work needs must be captured by the closure.
        /// </summary>
        private static void Queued(Action action)
        {
            if (!Ready)
            {
                _queuedPopups.Enqueue(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// The push and its event both sit inside the deferred action, so neither happens before
        /// ReadyLoad, and item is read only when the action runs. The first window argument is the
        /// constant 2 where ShopItemPurchased passes its typeId, and the amount is
        /// item.ServerBilling.MultipliedAmount.
        /// </summary>
        public static void RubiesPurchased(StoreBillingItem item)
        {

            Queued(() => {
                Push(new SomethingPurchasedWindow(2, item.ServerBilling.MultipliedAmount));

                system.stat.StatEvents.Show.Window("RubiesPurchased",
                    new Dictionary<string, object> { { "billingId", item.StoreId } }
                );
            }
            );
        }

        public static void ShopItemPurchased(int typeId, int amount)
        {
            Push(new SomethingPurchasedWindow(typeId, amount));

            system.stat.StatEvents.Show.Window("ShopItemPurchased",
                new Dictionary<string, object> { { "shopItemId", typeId } }
            );
        }

        /// <summary>
        /// message.Key is logged, so message must not be null.
        /// </summary>
        public static void Notify(L title, L message)
        {
            Push(new NotifyWindow(title, message));

            system.stat.StatEvents.Show.Window("Notify",
                new Dictionary<string, object> { { "Message", message.Key } }
            );
        }

        public static void NoRubies()
        {
            Push(new NoRubiesWindow());
            system.stat.StatEvents.Show.Window("NoRubies",
                new Dictionary<string, object>()
            );
        }

        public static void Lawka()
        {
            PopAll();
            Push(new TeamWnd(3));

            system.stat.StatEvents.Show.Window("Lawka",
                new Dictionary<string, object>()
            );
        }

        public static void RubyLawka()
        {
            Push(new RubyLawkaWindow());
            
            system.stat.StatEvents.Show.Window("RubyLawka",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// Journal, Ratings and Mail clear the stack and open JournalWindow with 0, 1 and 2;
        /// Ratings logs under the same "Journal" name as Journal.
        /// </summary>
        public static void Journal()
        {
            PopAll();
            Push(new JournalWindow(0));

            system.stat.StatEvents.Show.Window("Journal",
                new Dictionary<string, object>()
            );
        }

        public static void Ratings()
        {
            PopAll();
            Push(new JournalWindow(1));
            
            system.stat.StatEvents.Show.Window("Journal",
                new Dictionary<string, object>()
            );
        }

        public static void Mail()
        {
            PopAll();
            Push(new JournalWindow(2));
            
            system.stat.StatEvents.Show.Window("Mail",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// After clearing, InClan is read once to choose between the existing-clan and new-clan
        /// windows, each logged under its own name.
        /// </summary>
        public static void Clan()
        {
            PopAll();
            if (GameState.ClanState.InClan.Get())
            {
                
                Push(new ExistingClanWindow());
                
                system.stat.StatEvents.Show.Window("Clan",
                    new Dictionary<string, object>()
                );
            }
            else
            {
                Push(new NewClanWindow());
                
                system.stat.StatEvents.Show.Window("NewClan",
                    new Dictionary<string, object>()
                );
            }
        }

        public static void ClanPreview(JSONNode clanInfo)
        {
            Push(new ClanPreview(clanInfo));
            
            system.stat.StatEvents.Show.Window("ClanPreview",
                new Dictionary<string, object>()
            );
        }

        public static void TimedConfirm(L message, Action handler)
        {
            Push(new TimedConfirmWindow(message, handler));
            
            system.stat.StatEvents.Show.Window("TimedConfirm",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// info.Id is logged as "Id", so info must not be null.
        /// </summary>
        public static void UserInfo(UserInfo info)
        {
            Push(new UserInfoWindow(info));
            
            system.stat.StatEvents.Show.Window("UserInfo",
                new Dictionary<string, object> { { "Id", info.Id } }
            );
        }

        public static void DailyBonus()
        {
            Push(new QuestsWindow(QuestsWindow.QuestsTabDailyBonus));
            
            system.stat.StatEvents.Show.Window("DailyBonus",
                new Dictionary<string, object>()
            );
        }

        public static void Ship()
        {
            Push(new ShipWindow());
            
            system.stat.StatEvents.Show.Window("Ship",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// The four promo helpers each wrap a PromoState in its own window and stack it without
        /// clearing; none of them logs a promo id.
        /// </summary>
        public static void HeroArmorPromo(PromoState promo)
        {
            Push(new HeroArmorPromo(promo));
            
            system.stat.StatEvents.Show.Window("HeroArmorPromo",
                new Dictionary<string, object>()
            );
        }

        public static void HeroLightningPromo(PromoState promo)
        {
            Push(new HeroLightningPromo(promo));
            
            system.stat.StatEvents.Show.Window("HeroLightningPromo",
                new Dictionary<string, object>()
            );
        }

        public static void HeroWithEquipment(PromoState promo)
        {
            Push(new HeroWithEquipmentPromo(promo));
            
            system.stat.StatEvents.Show.Window("HeroWithEquipment",
                new Dictionary<string, object>()
            );
        }

        public static void ExpCoinsPromo(PromoState promo)
        {
            Push(new ExpCoinsPromo(promo));
            
            system.stat.StatEvents.Show.Window("ExpCoinsPromo",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// slotId and entries go only to the picker window; the event carries no parameters.
        /// </summary>
        public static void PickEquip(SHero hero, int slotId, EquipForSlot entries)
        {
            Push(new PickEquipWindow(hero, slotId, entries));
            
            system.stat.StatEvents.Show.Window("PickEquip",
                new Dictionary<string, object>()
            );
        }

        public static void EquipInfo(SHeroItem item)
        {
            Push(new EquipInfoWindow(item));
            
            system.stat.StatEvents.Show.Window("EquipInfo",
                new Dictionary<string, object> { { "Id", item.TypeId } }
            );
        }

        /// <summary>
        /// CraftWarn, CraftOk and CraftFail stack without clearing; heroes, ruby, successAmount and
        /// broken reach the windows but not the events.
        /// </summary>
        public static void CraftWarn(List<int> heroes, SHeroItem item, bool ruby)
        {
            Push(new CraftWarnWindow(heroes, item, ruby));
            
            system.stat.StatEvents.Show.Window("CraftWarn",
                new Dictionary<string, object>()
            );
        }

        public static void CraftOk(SHeroItem item, int successAmount, int broken)
        {
            Push(new AhoyCraftSuccess(item, successAmount, broken));
            
            system.stat.StatEvents.Show.Window("CraftOk",
                new Dictionary<string, object>()
            );
        }

        public static void CraftFail(int broken)
        {
            Push(new AhoyCraftFailed(broken));
            
            system.stat.StatEvents.Show.Window("CraftFail",
                new Dictionary<string, object>()
            );
        }

        public static void Arena()
        {
            Push(new ArenaWindow(0));
            
            system.stat.StatEvents.Show.Window("Arena",
                new Dictionary<string, object>()
            );
            
            // Checked only after the arena window is pushed, so a pending reward window (onLogin
            // false) opens one level above it.
            if (GameState.ArenaState.Reward.Count > 0)
            {
                ArenaReward(false);
            }
        }

        /// <summary>
        /// handler is passed to the ArenaTeam window; this method never invokes it.
        /// </summary>
        public static void ArenaTeam(List<int> src, Action<List<int>> handler, bool defence)
        {
            Push(new ArenaTeam(src, handler, defence));
            
            system.stat.StatEvents.Show.Window("ArenaTeam",
                new Dictionary<string, object>()
            );
        }

        public static void CompletePvp(List<Fighter> fighters, int forTeam, int winTeam, int deltaPlace, List<Pair<int,int>> rewards)
        {
            Push(new PvpAhoy(fighters, forTeam, winTeam, deltaPlace, rewards));
            
            system.stat.StatEvents.Show.Window("CompletePvp",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// onLogin is true when SpamManager queues this at start and false when Arena opens it.
        /// </summary>
        public static void ArenaReward(bool onLogin)
        {
            Push(new ArenaRewardWindow(onLogin));
            
            system.stat.StatEvents.Show.Window("ArenaReward",
                new Dictionary<string, object>()
            );
        }

        public static void ClanHelpReward(List<Pair<int,int>> reward)
        {
            Push(new ClanHelpRewardWindow(reward));
            
            system.stat.StatEvents.Show.Window("ClanHelpReward",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// Opens the same ArenaWindow as Arena but with 2, and does not check for pending rewards.
        /// </summary>
        public static void ArenaShop()
        {
            Push(new ArenaWindow(2));
            
            system.stat.StatEvents.Show.Window("ArenaShop",
                new Dictionary<string, object>()
            );
        }

        public static void LootboxPreview(List<int> rewards)
        {
            Push(new LootboxPreview(rewards));
            
            system.stat.StatEvents.Show.Window("LootboxPreview",
                new Dictionary<string, object>()
            );
        }

        public static void AhoyReward(List<RewardItem> rewards)
        {
            Push(new AhoyReward(rewards));
            
            system.stat.StatEvents.Show.Window("AhoyReward",
                new Dictionary<string, object>()
            );
        }

        public static void Chat()
        {
            PopAll();
            Push(new ChatWindow());
            
            system.stat.StatEvents.Show.Window("Chat",
                new Dictionary<string, object>()
            );
        }

        /// <summary>
        /// Open popups from bottom (index 0) to top (last). Because windows leave only from the top
        /// or all at once, each entry's index plus one equals the depth it was shown with, and
        /// InitSpam treats an empty list as a free screen.
        /// </summary>
        private static readonly List<Popup> WinStack = new List<Popup>();
        
        /// <summary>
        /// Shows the popup before adding it, so Count + 1 is the depth it will occupy: the first
        /// window on an empty stack gets 1, the next 2.
        /// </summary>
        private static void Push(Popup popup)
        {
            popup.Show(WinStack.Count + 1);
            WinStack.Add(popup);
        }

        /// <summary>
        /// Does nothing on an empty stack; otherwise the top window is removed from the list before
        /// Destroy runs, so WinStack no longer holds it during destruction.
        /// </summary>
        public static void Pop()
        {
            if (WinStack.Count == 0) return;
            var win = WinStack[WinStack.Count - 1];
            WinStack.RemoveAt(WinStack.Count - 1);
            win.Destroy();
        }

        /// <summary>
        /// Adds a Ticker.OnTick handler that calls SpamManager.Next on each tick with no popup
        /// open; a window that call pushes here keeps the stack non-empty, so later ticks wait
        /// until it is closed. Each call adds one more handler.
        /// </summary>
        public static void InitSpam()
        {
            Ticker.OnTick += () =>
            {
                if (WinStack.Count == 0)
                    SpamManager.Next();
            };
        }
        
        /// <summary>
        /// Destroys windows from the bottom of the stack upward, then empties the list; on an empty
        /// stack it does nothing.
        /// </summary>
        public static void PopAll()
        {
            WinStack.ForEach(w => w.Destroy());
            WinStack.Clear();
        }
    }
}
