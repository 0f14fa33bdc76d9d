/*
 * Filter-expression contract: Parse yields an expression that tests string keys or Unit objects.
 */
using System;

using VelmeTro.Embedded;

namespace FKeyTest
{
  interface FKeyFilterExpr
  {
    bool IsMatching(String key);
    FKeyFilterExpr Parse(String expr);
    bool IsMatching(Unit u);
  }
}
