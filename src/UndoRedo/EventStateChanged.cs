/*
 * Argument-less callback signature for state change notifications in the undo/redo namespace.
 */
namespace GameWizard.UndoRedo {
    public delegate void EventStateChanged();
}
