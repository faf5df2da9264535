/*
 * Declares an empty value type with no members.
 */
namespace System {
    public struct None {
    }
}
