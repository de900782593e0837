/*
 * Builds the main settings window. It has a light panel with the player name and a change-name
 * button, then three toggle buttons for music, sound and notifications. Below those come language
 * and Facebook panels and a support section with the user id, agreement and policy texts, and an
 * info link. Each toggle's green light is bound to the same Prop<bool> its button flips, so the
 * light tracks the stored setting.
 */
using System;
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;

namespace ui.layout.windows.config
{
  public class ConfigWindow : UntabbedWindowBase
  {
    public ConfigWindow()
    {
    }

    /// <summary>
    /// Fixed size of 704 by 542, unlike the content-sized popups.
    /// </summary>
    protected override int Width()
    {
      return 704;
    }

    protected override int Height()
    {
      return 542;
    }

    protected override system.localization.L Title()
    {
      return system.localization.L.Wnd.Title.Config.Main;
    }

    protected override IObj WindowContent()
    {
      // The name text maps GameState.Name through L.Fixed, so it follows that prop rather than a
      // one-time copy. The notifications button writes nothing locally: it sends the inverse of
      // GameState.Notifications through rpc.RpcLock, and its light changes only when that prop
      // changes. The language flag maps exactly five codes, for example "de" to
      // "ui.settings.lang.de", and any other stored code throws InvalidOperationException. The
      // info link's own translation supplies both its label and the URL passed to
      // Application.OpenURL.
      return X.VDiv(U.Parent, null, 12, 12)[new IObj[15]
      {
        (IObj) Area.Light(null, null)[new IObj[1]
        {
          (IObj) X.HDiv(U.Parent)[new IObj[4]
          {
            (IObj) Txt.Accent(L.Wnd.Config.Name),
            (IObj) WinBlock.Spacer(12),
            (IObj) Txt.AccentLeft(state.GameState.Name.Map<L, string>(new Func<string, L>(L.Fixed))),
            (IObj) Btn.AlwaysGreen(L.Btn.Change, new UnityAction(MWindow.ChangeName), (U) 152)
          }]
        }],
        (IObj) WinBlock.Spacer(12),
        (IObj) X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[new IObj[3]
        {
          ((IObj) X.Btn("ui.rating.period", (UnityAction) (() => {
            // Flips the stored flag by reading it, negating it and writing it back, so repeated
            // clicks alternate on and off.
            system.storage.LocalStorage.MusicOn.Set(!system.storage.LocalStorage.MusicOn.Get());
            // Reads the flag again after Set, so the audio system gets the value actually stored.
            system.sound.Audio.SetMusic(system.storage.LocalStorage.MusicOn.Get());
          }), null, null, 0, 36))[new IObj[2]
          {
            (IObj) Txt.Tab(L.Wnd.Config.Music),
            (IObj) X.ImgFixed("ui.rating.greenlight", (Prop<bool>) system.storage.LocalStorage.MusicOn, null, null, 0, 0, 0, 0, Anchor.RightMiddle, null, 10)
          }],
          ((IObj) X.Btn("ui.rating.period", (UnityAction) (() => {
            // Same read-negate-write toggle as music, applied to the sound flag and
            // Audio.SetSound.
            system.storage.LocalStorage.SoundOn.Set(!system.storage.LocalStorage.SoundOn.Get());
            system.sound.Audio.SetSound(system.storage.LocalStorage.SoundOn.Get());
          }), null, null, 0, 36))[new IObj[2]
          {
            (IObj) Txt.Tab(L.Wnd.Config.Sound),
            (IObj) X.ImgFixed("ui.rating.greenlight", (Prop<bool>) system.storage.LocalStorage.SoundOn, null, null, 0, 0, 0, 0, Anchor.RightMiddle, null, 10)
          }],
          ((IObj) X.Btn("ui.rating.period", (UnityAction) (() => rpc.RpcLock.SetNotifications(!state.GameState.Notifications.Get())), null, null, 0, 36))[new IObj[2]
          {
            (IObj) Txt.Tab(L.Wnd.Config.Notifications),
            (IObj) X.ImgFixed("ui.rating.greenlight", (Prop<bool>) state.GameState.Notifications, null, null, 0, 0, 0, 0, Anchor.RightMiddle, null, 10)
          }]
        }],
        (IObj) WinBlock.Spacer(12),
        (IObj) X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[new IObj[2]
        {
          (IObj) Area.Light(null, null)[new IObj[1]
          {
            (IObj) X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[new IObj[2]
            {
              (IObj) Btn.AlwaysGreen(L.Btn.Language, new UnityAction(MWindow.Language), U.Parent),
              (IObj) X.Img(system.storage.LocalStorage.Language.Map<string, string>((Func<string, string>) (v => v == "ru" ? "ui.settings.lang.ru" : (v == "en" ? "ui.settings.lang.en" : (v == "es" ? "ui.settings.lang.es" : (v == "fr" ? "ui.settings.lang.fr" : (v == "de" ? "ui.settings.lang.de" : throw new InvalidOperationException("Unknown language " + v))))))))
            }]
          }],
          (IObj) Area.Light(null, null)[new IObj[1]
          {
            (IObj) X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[new IObj[1]
            {
              (IObj) X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[new IObj[2]
              {
                (IObj) Btn.AlwaysGreen(L.Btn.Facebook, (UnityAction) (() => system.fb.FacebookInternal.Login()), U.Parent),
                (IObj) X.Img("ui.settings.facebook")
              }]
            }]
          }]
        }],
        (IObj) WinBlock.Spacer(12),
        (IObj) Txt.Accent(L.Wnd.Config.Support),
        (IObj) WinBlock.Spacer(4),
        (IObj) X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[new IObj[2]
        {
          (IObj) Txt.Accent(L.Wnd.Config.Id),
          (IObj) Txt.Accent(L.Fixed(system.storage.LocalStorage.UserId))
        }],
        (IObj) WinBlock.Spacer(4),
        (IObj) Txt.Accent(L.Wnd.Config.Useragreement),
        (IObj) WinBlock.Spacer(4),
        (IObj) Txt.Accent(L.Wnd.Config.Privacypolicy),
        (IObj) WinBlock.Spacer(4),
        ((IObj) X.BtnSliced("ui.shade.white00", (UnityAction) (() => Application.OpenURL(L.Wnd.Config.Infolink.Translation)), U.Content, U.Content))[new IObj[1]
        {
          (IObj) Txt.Accent(L.Wnd.Config.Infolink)
        }]
      }];
    }
  }
}
