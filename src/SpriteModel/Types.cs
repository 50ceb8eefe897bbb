/*
 * Enumerations for the sprite file format and for the integer or float width used when exporting
 * values to binary. eTransforms holds bit flags for transform parts, with the entity's own parts
 * in the low three bits and the parent's in the next three.
 */
using System;
using GameWizard.Utils;

namespace GameWizard.SpriteModel {
    public enum eSpriteType { 
        GameWizzardSprite
    }
    public enum eExportUnitsType { 
        Int8, Int16, Int32, UInt8, UInt16, UInt32, Float, None
    }
    public enum eTransforms { 
        None = 0,
        Translate = 1,
        Rotate = 2,
        Scale = 4,
        ParentTranslate = 8,
        ParentRotate = 16,
        ParentScale = 32,
        NoRotate = 57,
        NoTranslate = 58,
        NoScale = 59,
        NoParentRotate = 43,
        NoParentTranslate = 51,
        /// <summary>
        /// All is 63, AllEntity is 7 and AllParrent is 56.
        /// </summary>
        All = Translate | Rotate | Scale | ParentTranslate | ParentRotate | ParentScale,
        AllEntity = Translate | Rotate | Scale,
        AllParrent = ParentTranslate | ParentRotate | ParentScale
    }
}
