/*
 * Names the brush kinds for filling: solid, linear gradient, hatch or texture.
 */
namespace GameWizard.SpriteUI.Options {
    public enum eBrushesType { 
      Solid, LinearGradient, Hatch, Texture
    }
}
