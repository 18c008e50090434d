/*
 * Declares ActionException as a plain class with no fields or methods.
 */
namespace Network
{
    public class ActionException
    {
    }
}
