/*
 * Gives the rest of the game one static entry point per analytics event, grouped by category in
 * nested classes. Each method only builds the matching event object from its arguments and hands
 * it to DStat.TouchEvent. The event classes carry the reporting code, such as TouchYandex calls to
 * AppMetrica. Some event constructors act at once: Auth, Registration and StateLoaded start
 * DStat.Profile watching, and tutorial actions write a Unity log line, all before TouchEvent runs.
 */
using System.Collections.Generic;
using system.stat.events.complete;
using system.stat.events.earn;
using system.stat.events.global;
using system.stat.events.show;
using system.stat.events.spend;
using system.stat.events.social;


namespace system.stat
{
    public static class StatEvents
    {
        /// <summary>
        /// Goes to AppMetrica's error report rather than an ordinary event, and that event flushes
        /// the send buffer at once; stackTrace defaults to an empty string.
        /// </summary>
        public static void Error(string errorMessage, string stackTrace = "")
        {
            DStat.TouchEvent(new ErrorStatEvent(errorMessage, stackTrace));
        }
        public static class Global
        {
            /// <summary>
            /// Constructing AuthStatEvent starts DStat.Profile watching before the event is passed
            /// on.
            /// </summary>
            public static void Auth()
            {
                DStat.TouchEvent(new AuthStatEvent());
            }
            
            public static void Registration()
            {
                DStat.TouchEvent(new RegistrationStatEvent());
            }

            /// <summary>
            /// ms is stored as the "ms" parameter next to the state name; this event's constructor
            /// also starts profile watching.
            /// </summary>
            public static void StateLoaded(string state, int ms)
            {
                DStat.TouchEvent(new StateLoadedEvent(state, ms));
            }

            public static void TutorialEvent(int scenarioId, string sKey, string type)
            {
                DStat.TouchEvent(new TutorActionEvent(scenarioId, sKey, type));
            }
            
            public static void TutorForceEndEvent(int scenarioId, string sKey)
            {
                DStat.TouchEvent(new TutorForceEndEvent(scenarioId, sKey));
            }
            

            /// <summary>
            /// Reuses TutorActionEvent, so completion is reported under the same "TutorialAction"
            /// name with sKey "-" and type "complete"; scenario 3 logs "TutorAction: 3/-/complete".
            /// </summary>
            public static void TutorialCompleteEvent(int scenarioId)
            {
                DStat.TouchEvent(new TutorActionEvent(scenarioId, "-", "complete"));
            }

            /// <summary>
            /// SomeAbstractEvent reports the given string as the event name and flushes
            /// AppMetrica's buffer right away.
            /// </summary>
            public static void AuthFailed()
            {
                DStat.TouchEvent(new SomeAbstractEvent("AuthFailed"));
            }
            
            public static void RegistrationFailed()
            {
                DStat.TouchEvent(new SomeAbstractEvent("RegistrationFailed"));
            }
            
            /// <summary>
            /// Produces the same event as Loader.GooglPlayGameConnected.
            /// </summary>
            public static void GooglPlayGameConnected()
            {
                DStat.TouchEvent(new SomeAbstractEvent("GooglPlayGameConnected"));
            }
         
            public static void RewardVideoComplete(string type)
            {
                DStat.TouchEvent(new RewardVideoCompleteEvent(type));
            }
            
            public static void RewardVideoStartEvent(string type)
            {
                DStat.TouchEvent(new RewardVideoStartEvent(type));
            }
            
            public static void RewardVideoLoadFailed(string msg)
            {
                DStat.TouchEvent(new RewardVideoLoadFailed(msg));
            }
        }

        public static class Loader
        {
            public static void GooglPlayGameConnected()
            {
                DStat.TouchEvent(new SomeAbstractEvent("GooglPlayGameConnected"));
            }
            
            /// <summary>
            /// The state string itself becomes the event name, with no parameters; the overload
            /// below adds args as parameters, and a null args behaves like this one.
            /// </summary>
            public static void State(string type)
            {
                DStat.TouchEvent(new SomeAbstractEvent(type));
            }

            public static void State(string type, Dictionary<string, object> args)
            {
                DStat.TouchEvent(new SomeAbstractEvent(type, args));
            }
        }
        
        public static class Spend
        {
            /// <summary>
            /// ResourceSpendStatEvent implements only the Facebook reporting interface, not
            /// TouchYandex.
            /// </summary>
            public static void Resource(int typeId, int amount)
            {
                DStat.TouchEvent(new ResourceSpendStatEvent(typeId, amount));
            }
        }
        
        public static class Show
        {
            public static void Window(string windowName)
            {
                DStat.TouchEvent(new ShowWindowStatEvent(windowName));
            }
            /// <summary>
            /// The caller's dictionary becomes the event's parameter set and gets a "name" entry
            /// written into it, replacing any existing one; it must not be null.
            /// </summary>
            public static void Window(string windowName, Dictionary<string, object> _params)
            {
                DStat.TouchEvent(new ShowWindowStatEvent(windowName, _params));
            }
        }
        
        public static class Social
        {
            /// <summary>
            /// Each share method records the window the share was started from as "fromWindow".
            /// </summary>
            public static void ShareFbShow(string fromWindow)
            {
                DStat.TouchEvent(new ShareFbShowStatEvent(fromWindow));
            }
            public static void ShareFbSuccess(string fromWindow)
            {
                DStat.TouchEvent(new ShareFbSuccessStatEvent(fromWindow));
            }
            public static void ShareFbCancelled(string fromWindow)
            {
                DStat.TouchEvent(new ShareFbCancelledStatEvent(fromWindow));
            }
        }
        public static class Complete
        {
            public static void Quest(int questId)
            {
                DStat.TouchEvent(new QuestCompleteStatEvent(questId));
            }

            public static void HeroLevel(int heroId, int level)
            {
                DStat.TouchEvent(new HeroLevelCompleteEvent(heroId, level));
            }

            public static void HeroTier(int heroId, int tier)
            {
                DStat.TouchEvent(new HeroTierCompleteEvent(heroId, tier));
            }

            public static void HeroSkill(int skillId, int level)
            {
                DStat.TouchEvent(new HeroSkillCompleteEvent(skillId, level));
            }

            /// <summary>
            /// Every level is reported. Levels 5, 10, 15 and 20 also send a
            /// TeamLevelTargetCompleteEvent, so level 10 yields two events and level 12 yields one.
            /// </summary>
            public static void TeamLevel(int level)
            {
                DStat.TouchEvent(new TeamLevelCompleteEvent(level));
                if (level == 5 || level == 10 || level == 15 || level == 20)
                {
                    DStat.TouchEvent(new TeamLevelTargetCompleteEvent(level));
                }
            }

            public static void Collection(int collectionId, int level)
            {
                DStat.TouchEvent(new CollectionCompleteEvent(collectionId, level));
            }
            
            
            public static void Mission(int missionId, bool win)
            {
                DStat.TouchEvent(new MissionCompleteStatEvent(missionId, win));
            } 
            
            public static void Stage(int missionId, bool win)
            {
                DStat.TouchEvent(new StageCompleteStatEvent(missionId, win));
            } 
            
            public static void UnlockStage(int stageId)
            {
                DStat.TouchEvent(new StageUnlockCompleteStatEvent(stageId));
            }

            /// <summary>
            /// Only lotId is required; amount and currencyAmount default to 0 and currency to an
            /// empty string.
            /// </summary>
            public static void Payment(string lotId, double amount = 0, double currencyAmount = 0, string currency = "")
            {
                DStat.TouchEvent(new PaymentCompleteEvent(lotId, amount, currencyAmount, currency));
            }
        }
    }
}
