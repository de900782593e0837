/*
 * Builds the ruby shop window from the store billing items that Billing reports as available. It
 * lays them out three to a row, each as a framed card. A card shows marker badges, an optional
 * bonus percent, the reward amount, and a buy button that starts a purchase by store id. The list
 * is read each time the content is built, so it reflects Billing at that moment.
 */
using System.Collections.Generic;
using library.root.billingItem;
using system;
using system.localization;
using ui.layout.windows.basic;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace ui.layout.windows.lawka {
    public class RubyLawkaWindow : UntabbedWindowBase {
        protected override int Width () {
            return 704;
        }

        protected override int Height () {
            return 682;
        }

        protected override L Title () {
            return L.Wnd.Title.Rubyshop;
        }

        protected override IObj WindowContent () {
            //prepare all
            var root = X.VDiv (U.Parent, U.Content, 0, 0, 16, 16, 16);
            List<StoreBillingItem> items = Billing.Instance.GetAvailableBillings ();
            
            //split to three by row
            int rowCount = (items.Count + 2) / 3;
            for (var i = 0; i < rowCount; i++) {
                IObj row = X.HDiv (U.Parent, U.Content, spacing: 16);
                root.Add (row);
                
                for (var j = 0; j < 3; j++) {
                    // Stops the last row early when the item count is not a multiple of three.
                    if (i * 3 + j >= items.Count) break;
                    row.Add (BillingItem (items[i * 3 + j]));
                }
            }

            //return
            return root;
        }

        private static IObj BillingItem (StoreBillingItem item) {
            //common info
            var meta = item.StoreProduct.metadata;
            // "#,#" with the invariant culture adds comma group separators and no decimals, so a
            // price of 1234 becomes "1,234" before the currency code is appended.
            string localizedPriceString = meta.localizedPrice.ToString ("#,#", System.Globalization.CultureInfo.InvariantCulture);
            string price = localizedPriceString + " " + item.StoreProduct.metadata.isoCurrencyCode;

            var frame = X.ImgSliced ("ui.lawka.frame", 200, U.Content);
            // The hot and hit badges share one spot and are visible only for their own marker. The
            // discount badge shows only when Bonus is above zero. The struck-out base RewardAmount
            // appears only when the item is Multiplied, above the MultipliedAmount that is always
            // shown.
            return frame[
                X.ImgFixed ("ui.lawka.hot", Ext.Bool (item.ServerBilling.EnumMarker == BillingItemMarker.Hot), anchor: Anchor.LeftTop, anchorY: 13, anchorX: -4),
                X.ImgFixed ("ui.lawka.hit", Ext.Bool (item.ServerBilling.EnumMarker == BillingItemMarker.Hit), anchor: Anchor.LeftTop, anchorY: 13, anchorX: -4),
                X.ImgFixed ("ui.lawka.discount", Ext.Bool (item.ServerBilling.Bonus > 0), anchor: Anchor.RightTop, anchorCenter: Anchor.Middle, pad: 10, anchorX: -12, anchorY: -2)[
                    Txt.HeaderPlayerLvl (L.Fixed ("+" + item.ServerBilling.Bonus + "%"))
                ],
                
                X.VDiv (null, null, 0, 0, 16, 12, 4)
                [
                    X.Img ("ui.frame.ability")[
                        X.Img (item.ServerBilling.AssetKey)
                    ],
                    X.Img ("ui.lawka.ribbon")[
                        X.ImgFixed ("ui.lawka.topframe", Ext.Bool (item.ServerBilling.Multiplied), anchorCenter: Anchor.MiddleTop, pad: 10, anchorY: -36)[
                            X.ImgFixed ("ui.lawka.strikeout"),
                            Txt.AhoySmall (L.Fixed (item.ServerBilling.RewardAmount.ToString ()))
                        ],
                        Txt.Accent (L.Fixed (item.ServerBilling.MultipliedAmount.ToString ()))
                    ],
                    Btn.BillingBtn (price, () => Billing.Instance.Purchase (item.StoreId), 176)
                ]
            ];
        }
    }
}
