/*
 * Extends EntityUI with properties that read and write fields of the wrapped entity, with
 * ComponentModel attributes for property-grid display.
 */
using System.ComponentModel;

namespace GameWizard.SpriteUI
{
    /// <summary>
    /// SubjectのUIパーツ。
    /// </summary>
    public class EntityUIEx : EntityUI
    {
        /// <summary>
        /// Reads through base.Name but writes entity.m_sName directly.
        /// </summary>
        public new string Name { get { return base.Name; } set { entity.m_sName = value; } }
        [Category("ゲーム")]
        [DisplayName("エクスポート")]
        [Description("tkconverterでxmlファイルを出力するかどうかを指定します。")]
        public bool ExportName { get { return entity.m_bExportName; } set { entity.m_bExportName = value; } }
    
    }
    
}
