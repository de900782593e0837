/*
 * Reports registration to AppMetrica: first a user profile with the stored user id and a userLevel
 * of 1, then a parameterless "Registration" event. Construction starts DStat.Profile watching.
 */
using System.Collections.Generic;
using system.storage;
using utils;

namespace system.stat.events.@global
{
    public class RegistrationStatEvent : BasicEvent, IYandexStatEvent
    {
        private const string EventName = "Registration";

        public RegistrationStatEvent()
        {
            DStat.Profile.StartWatching();
        }
        
        public void TouchYandex()
        {
            var ym = AppMetrica.Instance;
            // If no id has been stored, LocalStorage.UserId yields "0" and keeps it in memory
            // without saving it.
            var lvlInitializers = new List<YandexAppMetricaUserProfileUpdate>
            {
                YandexAppMetricaAttribute.CustomString("userId").WithValue(LocalStorage.UserId),
                YandexAppMetricaAttribute.CustomNumber("userLevel").WithValue(1),
            };



            var  profileWithLvl = new YandexAppMetricaUserProfile();
            profileWithLvl.ApplyFromArray(lvlInitializers);
            ym.ReportUserProfile(profileWithLvl);
            
            ym.ReportEvent(EventName);
        }
    }
}
