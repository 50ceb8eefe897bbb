/*
 * Property grid drop-down for choosing the module or frame a link points to. It reads the current
 * id from the edited ModuleLinkUI or FrameLinkUI, or from the first object when several are
 * selected, and shows a SpriteListEditor in the grid's drop-down. It returns the chosen id, or the
 * incoming value when the choice is cancelled or the grid supplies no editor service.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace GameWizard.SpriteUI.PropertyGridEditors
{
    public class SpriteListEditorEx : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc = null;

        /// <summary>
        /// Shows a drop-down arrow instead of a dialog button.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (edSvc != null)
                {
                    EntityUI item = null;
                    // Stays -1 for entity types other than the two link kinds.
                    int currentId = -1;

                    if (context.Instance.GetType().IsArray)
                    {
                        item = (context.Instance as EntityUIEx[])[0];
                    }
                    else
                    {
                        item = context.Instance as EntityUI;
                    }

                    switch (item.EntityType)
                    {
                        case eTreeRootType.ModuleLink:
                            currentId = (item as ModuleLinkUI).ModuleID;
                            break;
                        case eTreeRootType.FrameLink:
                            currentId = (item as FrameLinkUI).FrameID;
                            break;
                    }

                    SpriteListEditor ded = new SpriteListEditor(item.SpriteUI, currentId, item.EntityType);

                    // The control gets the editor service through Tag.
                    ded.Tag = edSvc;

                    // DropDownControl returns only when the drop-down closes, so Canceled and
                    // EntityId are read afterwards.
                    edSvc.DropDownControl(ded);

                    if (ded.Canceled)
                    {
                        return value;
                    }
                    else
                    {
                        return ded.EntityId;
                    }
                }
            }

            return value;
        }
    }
}
