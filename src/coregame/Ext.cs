/*
 * Null-tolerant wrappers over Chainable, whose subclasses implement QFork, QThen and QWhenAll.
 * Callers can combine optional chains without null checks, and Q.EmptyChainable() stands in
 * wherever a left side is needed.
 */
using System.Linq;
using coregame.engine.ext;
using JetBrains.Annotations;

namespace coregame
{
    public abstract class Chainable
    {
        public abstract Chainable QFork(Chainable other);
        public abstract Chainable QThen(Chainable other);
        public abstract Chainable QWhenAll(params Chainable[] others);
    }

    public static class Ext
    {
        [CanBeNull]
        public static Chainable Fork([CanBeNull] this Chainable left, [CanBeNull] Chainable right)
        {
            // A null right leaves left unchanged, even when left is null too.
            if (right == null) return left;
            return (left ?? Q.EmptyChainable()).QFork(right);
        }

        [CanBeNull]
        public static Chainable Then([CanBeNull] this Chainable left, [CanBeNull] Chainable right)
        {
            if (right == null) return left;
            if (left == null) return right;
            return left.QThen(right);
        }

        [CanBeNull]
        public static Chainable WhenAll([CanBeNull] this Chainable left, params Chainable[] others)
        {
            // Null entries in others are dropped before the array reaches QWhenAll.
            return (left ?? Q.EmptyChainable()).QWhenAll(others.Where(e => e != null).ToArray());
        }

        [CanBeNull]
        public static Chainable ForkAll([CanBeNull] this Chainable left, [NotNull] System.Collections.Generic.IEnumerable<Chainable> right)
        {
            // Folds from left to right, so ForkAll(a, [b, c]) is Fork(Fork(a, b), c).
            return right.Aggregate(left, Fork);
        }
    }
}
