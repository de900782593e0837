/*
 * Builds a footer pane showing skill frames for the saved team. The team list in LocalStorage is
 * mapped to a list of hero ids padded with -1 up to five entries, and each entry is drawn by
 * SkillNode, where -1 becomes an empty frame.
 */
using System.Collections.Generic;
using state;
using state.assetkey;
using state.items;
using system.localization;
using system.storage;
using ui.layout.resource;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils.lang;
using UnityEngine.Events;

namespace ui.layout
{
    public static class MissionPreviewFooter
    {
        private static IObj SkillNode(int heroId)
        {
            if (heroId == -1)
            {
                return SkillFrame.Normal(null, null);
            }
            // Reading Skills[0] requires the hero to have at least one skill; its frame gets a
            // no-op click and the hero's small portrait layered over it.
            SHero hero = GameState.OfTypeId<SHero>(heroId);
            SSkill skill = hero.Skills[0];
            return SkillFrame.Normal(skill, () => { })[
                X.DivFixed(0, 0, Anchor.MiddleTop, 0, 0, 0, 0, 0, 0, 3)[
                    Frame.Small(hero.AssetKey(AssetSize.Small))
                ]
            ];
        }
        public static IObj GetPane()
        {
            IObj pane = X.Div(U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 10000);
            pane = pane[X.ImgSlicedFixed("ui.marginal.footer.back", U.Parent, null, 0, 0, 0, 0, Anchor.MiddleBottom, 0, 0, 1, 1, 1)[
                        X.HDiv(U.Parent, U.Parent, 0, 0, 0, 0, 22)[
                            LocalStorage.Team.Map(l =>
                            {
                                // Copying into a new list lets the padding grow result without
                                // adding to the stored team. Three heroes give [a, b, c, -1, -1],
                                // and a team of five or more is copied unchanged.
                                List<int> result = new List<int>();
                                l.ForEach(e => result.Add(e));
                                for (int i = result.Count; i < 5; ++i)
                                {
                                    result.Add(-1);
                                }
                                return result;
                            }).Repeat(SkillNode)
                        ]
                    ]];
            return pane;
        }
    }
}
