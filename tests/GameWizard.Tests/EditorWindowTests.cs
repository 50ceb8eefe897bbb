/*
 * Checks that File > New opens an editor whose tree holds the four sprite sections in order and
 * whose menus merge into the main window's strip.
 */
using System.Linq;
using System.Windows.Forms;
using GameWizard.SpriteUI;
using Xunit;

namespace GameWizard.Tests
{
    public class EditorWindowTests
    {
        [Fact] // J1, J3
        public void FileNewOpensAnEditorWithTheSpriteTreeAndMergedMenus()
        {
            using (MainWnd wnd = Editor.Start())
            {
                ChildSprite cs = Editor.New(wnd);
                EntityUI[] sections = { cs.Sprite.Modules, cs.Sprite.Frames, cs.Sprite.Animations, cs.Sprite.SpriteImages };
                Assert.All(sections, s => Assert.Same(cs.treeSpriteAdv, s.m_TreeNodeAdv.Tree));
                // GetEntity maps each root child node back to its entity, so the order must be
                // modules, frames, animations, images.
                Assert.Equal(sections, cs.Sprite.m_TreeNodeAdv.Children.Select(n => cs.Sprite.GetEntity(n)));
                // Take(4) checks only the first four captions; more items may follow.
                Assert.Equal(new[] { "&File", "&Edit", "&Sprite", "&Tools" },
                    wnd.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).Take(4));
            }
        }
    }
}
