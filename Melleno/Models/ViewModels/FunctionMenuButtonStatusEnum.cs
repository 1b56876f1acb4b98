namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// Visual state of a function menu button. Disabled is separate from normal so that missing
    /// rights can be shown.
    /// </summary>
    public enum FunctionMenuButtonStatusEnum
    {
        normal,
        active,
        disabled,
        /// <summary>
        /// Another name for disabled, used where missing rights lock a button.
        /// </summary>
        locked = disabled
    }
}
