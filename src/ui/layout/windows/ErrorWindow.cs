/*
 * Shows an RPC error as a popup 500 wide whose height fits its content. The message is localized
 * from the error's key, and a Continue button leaves for the village.
 */
using api;
using ui.q.lego.@alias;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using ui.layout.windows.basic;
using system.localization;
using ui.managers;

namespace ui.layout.windows
{
  public class ErrorWindow : SimplePopupBase
  {
    readonly RpcError _error;
    
    public ErrorWindow(RpcError error) : base(true, false)
    {
      _error = error;
    }

    protected override IObj ContentPane()
    {
      return X.VDiv(U.Parent, U.Content, 8, 8, 8, 16, 8, Anchor.MiddleTop)[
        Txt.NormalMultilineCenter(L.OfKey(_error.MsgErrorKey), U.Parent),
        Btn.AlwaysGreen(L.Btn.Continue, () =>
        {
          // All windows are popped first, so none stays stacked over the village screen.
          MWindow.PopAll();
          MMain.Village();
        }, 200)
      ];
    }
    
    protected override L Title()
    {
      return L.Wnd.Title.Error;
    }

    protected override U Width()
    {
      return 500;
    }

    protected override U Height()
    {
      return U.Content;
    }
  }
}
