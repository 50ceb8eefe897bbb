/*
 * Lists the optimizer methods; Belgi is its only member.
 */
namespace GameWizard.SpriteUI.Optimizer {
    public enum eOptimezerMethod { 
        Belgi
    }
}
