/*
 * Lets the player pick one of five languages from a grid of flag buttons. Choosing a language
 * different from the stored one saves it, clears the local chat history and reloads localization.
 * It then informs the server and rebuilds the village screen, header, footer and the config and
 * language windows.
 */
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout.windows.config
{
  public class LanguageWindow : SimplePopupBase
  {
    public LanguageWindow() : base(true, false)
    {
    }

    protected override IObj ContentPane()
    {
      // Five columns of 64 by 64 cells fit all five flags on one row inside a 392-wide panel.
      return X.Div(null, null, 12, 12, 12, 12)[new IObj[1]
      {
        (IObj) Area.Light((U) 392, null)[new IObj[1]
        {
          (IObj) X.GridDiv(U.Parent, U.Content, 5, 64, 64, 0, 0, 0, 0, 12, 12, Anchor.LeftMiddle)[new IObj[5]
          {
            (IObj) X.Btn("ui.settings.lang.en", (UnityAction) (() => PickLanguage("en"))),
            (IObj) X.Btn("ui.settings.lang.es", (UnityAction) (() => PickLanguage("es"))),
            (IObj) X.Btn("ui.settings.lang.fr", (UnityAction) (() => PickLanguage("fr"))),
            (IObj) X.Btn("ui.settings.lang.de", (UnityAction) (() => PickLanguage("de"))),
            (IObj) X.Btn("ui.settings.lang.ru", (UnityAction) (() => PickLanguage("ru")))
          }]
        }]
      }];
    }

    protected override L Title()
    {
      return L.Wnd.Title.Config.Lang;
    }

    protected override U Width()
    {
      return U.Content;
    }

    protected override U Height()
    {
      return U.Content;
    }

    private void PickLanguage(string newLanguage)
    {
      // Picking the current language does nothing, so no screens are rebuilt.
      if (system.storage.LocalStorage.Language.Get() != newLanguage)
      {
        system.storage.LocalStorage.Language.Set(newLanguage);
        // Only the "local" channel's history is cleared, and other chat channels are untouched.
        state.GameState.ChatState["local"].ClearHistory();
        L.SetLanguage();
        api.R.ChangeLang(newLanguage);
        // The rebuild order ends with Config then Language, which leaves the language window on
        // top of the config window.
        MMain.Village();
        MHeader.Default();
        MFooter.Navigation(NavigationKind.InVillage);
        MWindow.Config();
        MWindow.Language();
      }
    }
  }
}
