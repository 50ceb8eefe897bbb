/*
 * Enumerations shared by the sprite editor views. They cover image display modes, module search
 * algorithms, resize handles and resize modes. eTreeRootType lists the sprite tree's node kinds,
 * from the whole sprite down to single links and images.
 */
using System.Windows.Forms;
using GameWizard.SpriteModel;
using GameWizard.SpriteUI.Options;

namespace GameWizard.SpriteUI {
        public enum eViewImageAs  {
            Normal = 0,
            NormalWithAlfa = 1,
            NormalTruncatedWithAlfa = 2,
            NormalTruncated = 3,
            BlackAndWhite = 4,
            BlackAndWhiteTruncated = 5,
            WhiteWithAlfa = 6,
            WhiteTruncatedWithAlfa = 7
        }
        public enum eModuleFinderAlgorithm { 
            NONE,
            BRUTE_FORCE,
            TRUNCATE_IMAGE
        }
        /// <summary>
        /// Directions are bit flags, so a corner combines its two edges: NW is 1 | 2 = 3 and SE is
        /// 8 | 4 = 12. A bitwise AND tests whether a handle includes a given edge.
        /// </summary>
        public enum eResizeDirection {
            None = 0,
            N = 1,
            W = 2,
            E = 4,
            S = 8, 
            NW = N | W,
            NE = N | E,
            SW = S | W,
            SE = S | E
        }
        public enum eResizeMode {
            X, Y, XY, NONE
        }
        public enum eTreeRootType { 
            None, 
            Sprite,
            Modules,
            Frames,
            Animations,
            Images,
            Module,
            ModuleLink,
            Frame,
            FrameLink,
            Animation,
            Image
        }
}
