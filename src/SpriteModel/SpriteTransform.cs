/*
 * Declares two sets of sprite transform values: bit flags that combine flips with a 90-degree
 * turn, and a numbered list of eight mirror and rotation cases.
 */
using GameWizard.Utils;
using System;

namespace GameWizard.SpriteModel
{
    public class SpriteTransform
    {
        public enum TransformFlags
        {
            NONE = 0x00,
            FLIP_X = 0x01,
            FLIP_Y = 0x02,
            ROT_90 = 0x04
        };
        public enum Flags
        {
            TRANS_NONE = 0,
            TRANS_MIRROR,
            TRANS_MIRROR_ROT180,
            TRANS_ROT180,
            TRANS_ROT90,
            TRANS_MIRROR_ROT90,
            TRANS_MIRROR_ROT270,
            TRANS_ROT270
        }
    }
}
