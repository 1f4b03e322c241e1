/*
 * Declares an empty interface, with no members to implement.
 */
namespace Game.Managers {
    public interface IEvent {}
}
