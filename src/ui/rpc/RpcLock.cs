/*
 * A static front for server requests that keeps the UI blocked while each one is in flight. Each
 * method sends one request through R with two callbacks. Before the request it calls
 * MOverlay.Spinner, either directly or by passing it to R as a trailing delegate. Both callbacks
 * call MOverlay.Unspinner, except in UpdateArenaTargets with spinner set to false. On success the
 * result goes to a window (MWindow), to shared GameState, to a handler from the caller, or to a
 * new battle sandbox. On failure it goes to MWindow.RpcError, with that same exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using api;
using library.item.libraryItem;
using library.settings.pvpArena.shop.shopLots;
using state;
using state.chat.message;
using state.clan;
using state.items;
using state.utils;
using system.localization;
using system.stat;
using ui.layout.core;
using ui.layout.windows.userinfo;
using ui.managers;
using utils.lang;
using utils.SimpleJSON;

namespace ui.rpc
{
    /// <summary>
    /// Holds no fields, so nothing is shared between calls apart from GameState and the window and
    /// overlay managers. The caller's callbacks and handlers run only from inside R's callbacks.
    /// </summary>
    public static class RpcLock
    {
        /// <summary>
        /// Only the success path calls onComplete, so a caller must not count on it to run after a
        /// failure. The window is opened for the SHero object passed in, not for anything read from
        /// the response.
        /// </summary>
        public static void BuyHero(SHero hero, Action onComplete)
        {
            MOverlay.Spinner();
            R.BuyHero(hero.TypeId, ans =>
            {
                MOverlay.Unspinner();
                MWindow.NewPirate(hero);
                onComplete();
            }, err =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(err);
            });
        }

        /// <summary>
        /// The response is used as a bool. When it is false the overlay is cleared, but no window
        /// opens and no error is shown. UpgradeHeroTier and UpgradeHeroSkill below follow the same
        /// pattern with their own request and window.
        /// </summary>
        public static void UpgradeHeroLevel(SHero hero)
        {
            MOverlay.Spinner();
            R.UpgradeHeroLevel(hero.TypeId, ans =>
            {
                MOverlay.Unspinner();
                if (ans)
                {
                    MWindow.LevelUp(hero);
                }
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void UpgradeHeroTier(SHero hero)
        {
            MOverlay.Spinner();
            R.UpgradeTier(hero.TypeId, ans =>
            {
                MOverlay.Unspinner();
                if (ans)
                {
                    MWindow.MasteryUp(hero);
                }
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void UpgradeHeroSkill(SSkill skill)
        {
            MOverlay.Spinner();
            R.HeroSkillUpgrade(skill.TypeId, ans =>
            {
                MOverlay.Unspinner();
                if (ans)
                {
                    MWindow.SkillUp(skill);
                }
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The first SetAndCheckPlayerLevel call runs before the request and its result is
        /// discarded. Only the second call, made when the quest window invokes its callback, can
        /// open the level-up window.
        /// </summary>
        public static void CompleteQuest(SQuest quest)
        {
            MOverlay.Spinner();
            PlayerLevelsInfo.SetAndCheckPlayerLevel();

            R.QuestComplete(quest.TypeId, ans =>
            {
                MOverlay.Unspinner();
                // The level check is deferred into the callback given to the quest window, so it
                // runs whenever MWindow invokes it. The stat event on the next statement is sent
                // right after the window is requested and does not wait for that callback.
                MWindow.QuestComplete(quest, () =>
                {
                    if (PlayerLevelsInfo.SetAndCheckPlayerLevel())
                    {
                        MWindow.PlayerLevelUp();
                    }
                });
                StatEvents.Complete.Quest(quest.TypeId);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The caller's handler runs before the collection level-up window is requested. That lets
        /// the caller refresh its own view first.
        /// </summary>
        public static void CollectionUpgrade(SCollection collection, Action handler)
        {
            MOverlay.Spinner();
            R.CollectionUpgrade(collection.TypeId, result =>
            {
                MOverlay.Unspinner();
                handler();
                MWindow.ColLevelUp(collection);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Reuses the collection upgrade request with the fixed PermanentId.IdShip. No window is
        /// shown, so any feedback to the player is left to the handler.
        /// </summary>
        public static void ShipUpgrade(Action handler)
        {
            MOverlay.Spinner();
            R.CollectionUpgrade(PermanentId.IdShip, result =>
            {
                MOverlay.Unspinner();
                handler();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The purchase window shows the item's ResultReward from local library data, not anything
        /// from the response.
        /// </summary>
        public static void BuyInLawka(LibraryItemShop item)
        {
            MOverlay.Spinner();
            R.BuyInLawka(item.TypeId, ans =>
            {
                MOverlay.Unspinner();
                MWindow.ShopItemPurchased(item.ResultReward.TypeId, item.ResultReward.Amount);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// On success only the top window is popped. On failure the window stays open so the player
        /// can retry. BuyArenaTokens and BuyGold behave the same.
        /// </summary>
        public static void BuyFood(int amount)
        {
            MOverlay.Spinner();
            R.BuyFood(amount, ans =>
            {
                MOverlay.Unspinner();
                MWindow.Pop();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void BuyArenaTokens(int amount)
        {
            MOverlay.Spinner();
            R.BuyArenaTokens(amount, ans =>
            {
                MOverlay.Unspinner();
                MWindow.Pop();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }
        
        public static void BuyGold(int amount)
        {
            MOverlay.Spinner();
            R.BuyGold(amount, ans =>
            {
                MOverlay.Unspinner();
                MWindow.Pop();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Only the first reward of the lot is shown, so Rewards must hold at least one entry.
        /// Indexing 0 on an empty list throws inside the success callback, after the overlay has
        /// already been cleared.
        /// </summary>
        public static void BuyArenaShopItem(ArenaShopLot lot)
        {
            MOverlay.Spinner();
            R.ArenaBuy(lot.Id, ans =>
            {
                MOverlay.Unspinner();
                MWindow.ShopItemPurchased(lot.Rewards[0].TypeId, lot.Rewards[0].Amount);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// On success the overlay is just cleared and the response is not read here.
        /// </summary>
        public static void RefreshArenaShop()
        {
            MOverlay.Spinner();
            R.ArenaShopRefresh(ans =>
            {
                MOverlay.Unspinner();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Spinner is handed to R as a delegate instead of being called first, so whether and when
        /// it runs is up to R. Success closes every window, then builds a CoreSandbox with slot id
        /// 0. CompleteMission treats slotId &gt; 0 as a stage and anything else as a plain mission
        /// when sending stats.
        /// </summary>
        public static void StartMission(int missionId)
        {
            R.StartMission(missionId, resp =>
            {
                MOverlay.Unspinner();
                MWindow.PopAll();
                var sandbox = new CoreSandbox(resp.AttemptId, 0, missionId, resp.Config);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            }, MOverlay.Spinner);
        }

        /// <summary>
        /// Same flow as StartMission, sent through a different request. Here too the sandbox gets
        /// slot id 0.
        /// </summary>
        public static void TestMission(int missionId)
        {
            R.TestMission(missionId, resp =>
            {
                MOverlay.Unspinner();
                MWindow.PopAll();
                var sandbox = new CoreSandbox(resp.AttemptId, 0, missionId, resp.Config);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            }, MOverlay.Spinner);
        }

        /// <summary>
        /// After all windows are closed, the region map opens at the stage that was just unlocked.
        /// The stat event is sent after that.
        /// </summary>
        public static void UnlockStage(int stageId)
        {
            R.UnlockStage(stageId, resp =>
            {
                MOverlay.Unspinner();
                MWindow.PopAll();
                MMain.RegionMap(stageId);
                StatEvents.Complete.UnlockStage(stageId);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            }, MOverlay.Spinner);
        }

        /// <summary>
        /// Unlike StartMission, the real slotId goes into the sandbox, so the run is later counted
        /// as a stage in CompleteMission.
        /// </summary>
        public static void StartSlot(int slotId, int missionId)
        {
            R.StartSlot(slotId, resp =>
            {
                UnityEngine.Debug.Log("Started");
                MOverlay.Unspinner();
                MWindow.PopAll();
                
                var sandbox = new CoreSandbox(resp.AttemptId, slotId, missionId, resp.Config);
            }, error =>
            {
                UnityEngine.Debug.Log("ErrorStart");
                
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            }, MOverlay.Spinner);
        }

        /// <summary>
        /// seconds defaults to 0 and is passed to the request unchanged. On success every window is
        /// closed and the preview for the same slot is reopened, so it shows the slot's state after
        /// the acceleration.
        /// </summary>
        public static void AccelerateSlot(SStageSlot slot, int seconds = 0)
        {
            R.AccelerateSlot(slot.TypeId, seconds, resp =>
            {
                UnityEngine.Debug.Log("Started");
                MOverlay.Unspinner();

                MWindow.PopAll();
                MWindow.SlotPreview(slot, true);
            }, error =>
            {
                UnityEngine.Debug.Log("ErrorStart");
                
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            }, MOverlay.Spinner);
        }

        /// <summary>
        /// Here Spinner is called directly, unlike the mission start methods. The
        /// SetAndCheckPlayerLevel result is discarded, and this file makes no second call after the
        /// mission ends.
        /// </summary>
        public static void CompleteMission(int slotId, int missionId, int attemptId, List<string> moves)
        {
            PlayerLevelsInfo.SetAndCheckPlayerLevel();
            MOverlay.Spinner();
            R.EndMission(attemptId, moves, resp =>
            {
                MOverlay.Unspinner();
                // Victory gets the reward, the bonus and the attempt id. Defeat gets only the
                // objectives and the mission id.
                if (resp.Victory)
                {
                    MWindow.Victory(resp.Reward, resp.Bonus, missionId, attemptId);
                }
                else
                {
                    MWindow.Defeat(resp.Objectives, missionId);
                }
                // With slotId 3 the result is logged as a stage. With slotId 0 it is logged as a
                // mission. Both use missionId and the victory flag.
                if (slotId > 0)
                {
                    StatEvents.Complete.Stage(missionId, resp.Victory);
                }
                else
                {
                    StatEvents.Complete.Mission(missionId, resp.Victory);
                }
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// request is optional and goes into UserInfo with the response. It is null unless the
        /// caller is acting on a clan request.
        /// </summary>
        public static void UserInfo(int id, ClanRequest request = null)
        {
            R.GetUserInfo(id, ans =>
            {
                MOverlay.Unspinner();
                MWindow.UserInfo(new UserInfo(ans, request));
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            }, MOverlay.Spinner);
        }

        /// <summary>
        /// No window opens. The daily bonus state is replaced from the response's DailyBonus part.
        /// </summary>
        public static void FarmDailyBonus()
        {
            MOverlay.Spinner();
            R.DailyBonusFarm(ans =>
            {
                MOverlay.Unspinner();
                GameState.DailyBonusState.Update(ans.DailyBonus);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The whole response is passed to DailyQuestState.Update. FarmDailyQuest below shows the
        /// rewards instead of storing them.
        /// </summary>
        public static void UpdateDailyQuest()
        {
            MOverlay.Spinner();
            R.DailyQuest(ans =>
            {
                MOverlay.Unspinner();
                GameState.DailyQuestState.Update(ans);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void FarmDailyQuest()
        {
            MOverlay.Spinner();
            R.DailyQuestFarm(ans =>
            {
                MOverlay.Unspinner();
                MWindow.DailyQuestComplete(ans.Rewards);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void BuyHeroPromo(int promoTypeId)
        {
            MOverlay.Spinner();
            R.PromoEventBuy(promoTypeId, ans =>
            {
                //collect all rewards
                //if any is a hero
                //show window new hero
                //if none is a hero
                //show just reward notify
                MOverlay.Unspinner();
                MWindow.PopAll();

                // Each reward's type id is looked up in GameState and cast with as, so non-hero
                // types become null and FirstOrDefault takes the first hero. For rewards [gold,
                // heroA, heroB] only heroA's window opens. Neither heroB nor the gold gets a
                // reward notice in that case.
                var newHero = ans.Rewards.Select(r => GameState.OfTypeId(r.TypeId) as SHero)
                    .FirstOrDefault(h => h != null);
                if (newHero != null)
                {
                    MWindow.NewPirate(newHero);
                }
                else
                {
                    MWindow.AhoyReward(ans.Rewards);
                }
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The handler runs only after the server accepts the equip. Local refresh is left to the
        /// caller. UnequipItem below follows the same rule for a single item.
        /// </summary>
        public static void EquipItems(List<int> itemsTypeIds, int heroId, Action handler)
        {
            MOverlay.Spinner();
            R.HeroItemEquip(itemsTypeIds, heroId, ans =>
            {
                MOverlay.Unspinner();
                handler();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void UnequipItem(int typeId, int heroId, Action handler)
        {
            MOverlay.Spinner();
            R.HeroItemUnEquip(typeId, heroId, ans =>
            {
                MOverlay.Unspinner();
                handler();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Each Triplet and the type string go to the request as given. The handler gets the full
        /// upgrade response so the caller can read the outcome.
        /// </summary>
        public static void CraftItems(List<Triplet<int, int, int>> items, string type, Action<R.HeroItemUpgradeResponse> handler)
        {
            MOverlay.Spinner();
            R.HeroItemUpgrade(items, type, ans =>
            {
                MOverlay.Unspinner();
                handler(ans);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Place, tournament expiry and arena state are updated in that order before the optional
        /// handler runs. A null handler is simply skipped.
        /// </summary>
        public static void ArenaGet(Action handler = null)
        {
            MOverlay.Spinner();
            R.ArenaGet(ans =>
            {
                MOverlay.Unspinner();

                GameState.ArenaState.MyPlace.Set(ans.Place);
                GameState.ArenaState.SetTournamentExpireTs(ans.TourneyExpireTime);
                GameState.ArenaState.UpdateState(ans.Arena);
                
                if (handler != null)
                {
                    handler();
                }
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The top list is not stored in GameState. It reaches the caller only through the handler.
        /// </summary>
        public static void ArenaGetTop(Action<R.ArenaTopResponse> handler)
        {
            MOverlay.Spinner();
            R.ArenaTop(ans =>
            {
                MOverlay.Unspinner();

                handler(ans);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// With spinner false this becomes a background refresh. There is no overlay, a failure is
        /// not shown, and the targets stay as they were. With spinner true it behaves like the
        /// other methods.
        /// </summary>
        public static void UpdateArenaTargets(bool spinner = true)
        {
            if (spinner)
            {
                MOverlay.Spinner();
            }

            R.ArenaGetTargets(ans =>
            {
                if (spinner)
                {
                    MOverlay.Unspinner();
                }

                GameState.ArenaState.UpdateTargets(ans.Targets);
            }, error =>
            {
                if (spinner)
                {
                    MOverlay.Unspinner();
                    MWindow.RpcError(error);
                }
            });
        }

        /// <summary>
        /// After success the window is popped and the local defenders are set to the list the
        /// caller sent, not to anything read from the response.
        /// </summary>
        public static void UpdateArenaDefenders(List<int> defenders)
        {
            MOverlay.Spinner();
            R.ArenaSetDefenders(defenders, ans =>
            {
                MOverlay.Unspinner();

                MWindow.Pop();
                GameState.ArenaState.Defenders.Set(defenders);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The player's place is updated from NewPlace before the battle replay is built. Each
        /// award becomes a Pair of type id and amount.
        /// </summary>
        public static void ArenaAttack(List<int> heroes, int userId)
        {
            MOverlay.Spinner();
            R.ArenaAttack(heroes, userId, ans =>
            {
                MOverlay.Unspinner();

                GameState.ArenaState.MyPlace.Set(ans.NewPlace);
                var sandbox = new PvpSandbox(ans.PvpData, ans.Winner, ans.PlaceDiff, ans.Award.Select(a => new Pair<int, int>(a.TypeId, a.Amount)).ToList());
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Builds the same sandbox as ArenaAttack. This path does not update MyPlace.
        /// </summary>
        public static void ArenaRevenge(List<int> heroes, int logId)
        {
            MOverlay.Spinner();
            R.ArenaRevenge(heroes, logId, ans =>
            {
                MOverlay.Unspinner();
                var sandbox = new PvpSandbox(ans.PvpData, ans.Winner, ans.PlaceDiff, ans.Award.Select(a => new Pair<int, int>(a.TypeId, a.Amount)).ToList());
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The log response is read as raw JSON by key rather than as a typed object. For example,
        /// an award entry {typeId: 5, amount: 10} becomes Pair(5, 10). A missing award array yields
        /// no pairs if AsArray returns an empty array.
        /// </summary>
        public static void ArenaReplay(int logId)
        {
            MOverlay.Spinner();
            R.ArenaWatchLog(logId, ans =>
            {
                MOverlay.Unspinner();

                var awards = new List<Pair<int, int>>();
                foreach (JSONNode award in ans["award"].AsArray)
                {
                    awards.Add(new Pair<int, int>(award["typeId"].AsInt, award["amount"].AsInt));
                }
                var sandbox = new PvpSandbox(ans["log"], ans["winnerTeam"].AsInt, ans["placeDiff"].AsInt, awards);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Replaces the arena log in state with the response's Logs. No window opens.
        /// </summary>
        public static void ArenaUpdateLog()
        {
            MOverlay.Spinner();
            R.ArenaGetLog(ans =>
            {
                MOverlay.Unspinner();

                GameState.ArenaState.UpdateLog(ans.Logs);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Shows the rewards returned by the server, which can differ from what the box lists
        /// locally.
        /// </summary>
        public static void FarmLootbox(int typeId)
        {
            MOverlay.Spinner();
            R.LootBoxFarm(typeId, ans =>
            {
                MOverlay.Unspinner();
                MWindow.AhoyReward(ans.Rewards);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The local flag changes only after the server confirms, so a failed call leaves the old
        /// setting in place.
        /// </summary>
        public static void SetNotifications(bool enabled)
        {
            MOverlay.Spinner();
            R.SetNotifications(enabled, ans =>
            {
                MOverlay.Unspinner();
                GameState.Notifications.Set(enabled);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Messages are handed straight to the caller and not stored here.
        /// </summary>
        public static void ChatList(string channel, Action<List<BaseMessage>> handler)
        {
            MOverlay.Spinner();
            R.ChatList(channel, ans =>
            {
                MOverlay.Unspinner();
                handler(ans.Messages);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void ClanCreate(string title, string description, bool open, int requirementLevel, string flag)
        {
            MOverlay.Spinner();
            R.CreateAlliance(title, description, open, requirementLevel, flag, res =>
            {
                MOverlay.Unspinner();
                // The clan state is updated from res["alliance"] before errorKey is checked, so
                // this runs even on a response that carries an error key.
                GameState.ClanState.UpdateFromJson(res["alliance"]);

                if (res["errorKey"] == null)
                {
                    MWindow.Clan();
                }
                else
                {
                    // Turns errorKeyParams into string arguments for the localized message. For
                    // example, errorKey "k" with params ["3"] gives L.OfKey("k", {"3"}), shown
                    // under the error title.
                    var key = res["errorKey"].Value;
                    var kParams = res["errorKeyParams"].AsArray;
                    var args = new object[kParams.Count];
                    for (var i = 0; i < kParams.Count; i++)
                    {
                        args[i] = kParams[i].Value;
                    }
                    MWindow.Notify(L.Wnd.Title.Error, L.OfKey(key, args));
                }
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void ClanSearch(string searchTerm, Action<R.AllianceSearchResponse> handler)
        {
            MOverlay.Spinner();
            R.AllianceSearch(searchTerm, ans =>
            {
                MOverlay.Unspinner();
                handler(ans);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void ClanInfo(int id, Action<JSONNode> handler)
        {
            MOverlay.Spinner();
            R.AllianceInfo(id, ans =>
            {
                MOverlay.Unspinner();
                handler(ans);
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Unlike ClanCreate, the clan state changes only when errorKey is absent. With an error
        /// the local state is left as it was.
        /// </summary>
        public static void ClanEdit(string paramName, object value)
        {
            MOverlay.Spinner();
            R.AllianceEdit(paramName, value, res =>
            {
                MOverlay.Unspinner();
                if (res["errorKey"] == null)
                {
                    GameState.ClanState.UpdateFromJson(res["alliance"]);
                }
                else
                {
                    var key = res["errorKey"].Value;
                    var kParams = res["errorKeyParams"].AsArray;
                    var args = new object[kParams.Count];
                    for (var i = 0; i < kParams.Count; i++)
                    {
                        args[i] = kParams[i].Value;
                    }
                    MWindow.Notify(L.Wnd.Title.Error, L.OfKey(key, args));
                }
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// Every window is closed before the overlay is cleared. Local clan state is then cleared
        /// with Leave, and the clan window is reopened so it reflects having no clan. ClanLeave
        /// below uses the same steps.
        /// </summary>
        public static void ClanDisband()
        {
            MOverlay.Spinner();
            R.AllianceRemove(ans =>
            {
                MWindow.PopAll();
                MOverlay.Unspinner();
                GameState.ClanState.Leave();
                MWindow.Clan();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        public static void ClanLeave()
        {
            MOverlay.Spinner();
            R.AllianceLeave(ans =>
            {
                MWindow.PopAll();
                MOverlay.Unspinner();
                GameState.ClanState.Leave();
                MWindow.Clan();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// completeHandler runs whether or not errorKey is present, after any error notice. This
        /// differs from ClanRequestFromClan, which calls it only when there is no error key.
        /// </summary>
        public static void ClanRequestToClan(int clanId, Action completeHandler)
        {
            MOverlay.Spinner();
            R.AllianceRequest2Alliance(clanId, res =>
            {
                MOverlay.Unspinner();
                if (res["errorKey"] != null)
                {
                    var key = res["errorKey"].Value;
                    var kParams = res["errorKeyParams"].AsArray;
                    var args = new object[kParams.Count];
                    for (var i = 0; i < kParams.Count; i++)
                    {
                        args[i] = kParams[i].Value;
                    }
                    MWindow.Notify(L.Wnd.Title.Error, L.OfKey(key, args));
                }

                completeHandler();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// completeHandler is skipped when the response carries an error key, so the caller's view
        /// stays unchanged after a rejected invite.
        /// </summary>
        public static void ClanRequestFromClan(int userId, Action completeHandler)
        {
            MOverlay.Spinner();
            R.AllianceRequest2User(userId, res =>
            {
                MOverlay.Unspinner();
                if (res["errorKey"] != null)
                {
                    var key = res["errorKey"].Value;
                    var kParams = res["errorKeyParams"].AsArray;
                    var args = new object[kParams.Count];
                    for (var i = 0; i < kParams.Count; i++)
                    {
                        args[i] = kParams[i].Value;
                    }
                    MWindow.Notify(L.Wnd.Title.Error, L.OfKey(key, args));
                }
                else
                {
                    completeHandler();
                }
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }

        /// <summary>
        /// The handler runs only on success. The local clan state is not touched here, so any
        /// removal from the member list is left to the caller.
        /// </summary>
        public static void ClanKickMember(int userId, Action handler)
        {
            MOverlay.Spinner();
            R.AllianceDismissMember(userId, ans =>
            {
                MOverlay.Unspinner();
                handler();
            }, error =>
            {
                MOverlay.Unspinner();
                MWindow.RpcError(error);
            });
        }
    }
}
