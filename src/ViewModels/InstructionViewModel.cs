/*
 * An empty view model that adds nothing to its base class.
 */
namespace ElveLor.MobileSetup.ViewModels
{
    public class InstructionViewModel : BaseViewModel
    {
        public InstructionViewModel()
        {
        }
    }
}
