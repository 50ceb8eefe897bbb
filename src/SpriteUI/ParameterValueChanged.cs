/*
 * Callback signature for a parameter value change, carrying only the sender.
 */
namespace GameWizard.SpriteUI{
    public delegate void ParameterValueChanged(object o);
}
