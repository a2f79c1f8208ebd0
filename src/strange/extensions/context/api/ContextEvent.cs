/*
 * A single context event, START, with value 0.
 */
namespace strange.extensions.context.api
{
    public enum ContextEvent
    {
        START
}
}
