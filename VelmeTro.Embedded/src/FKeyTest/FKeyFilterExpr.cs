/*
 * Contract for parsed filter expressions that match string keys or Unit objects.
 */
using VelmeTro.Embedded;

namespace FKeyTest
{
    interface FKeyFilterExpr
    {
        bool IsMatching(string key);
        FKeyFilterExpr Parse(string expr);
        bool IsMatching(Unit u);
    }
}
