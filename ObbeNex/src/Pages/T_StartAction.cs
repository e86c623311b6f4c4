/*
 * Parameterless void delegate type for an action to run.
 */
namespace ObbeNex.Pages
{
    public delegate void T_StartAction();
}
