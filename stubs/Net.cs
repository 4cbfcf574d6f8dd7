/*
 * Stand-in for XNA's Microsoft.Xna.Framework.Net, which MonoGame does not have: only the session
 * type that the screen manager names.
 */
namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        SystemLink,
    }
}
