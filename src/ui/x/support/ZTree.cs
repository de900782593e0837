/*
 * Keeps items ordered by an integer z and reports each item's position in that order when it is
 * inserted or moved. Buckets are kept sorted by ascending z, and each bucket links the nodes
 * sharing that z, with new or moved nodes placed first. Ids are indexes into _nodes and are never
 * reused or removed.
 */
using System.Collections.Generic;
using utils.lang;

namespace ui.x.support
{
    public class ZTree
    {
        private class Node
        {
            public Bucket Bucket;
            public Node Prev;
            public Node Next;
        }

        private class Bucket
        {
            public int Z;
            public int Size;
            public Node First;
        }

        private readonly List<Node> _nodes = new List<Node>();
        private readonly List<Bucket> _buckets = new List<Bucket>();

        /// <summary>
        /// Returns the new id and the node's position, which is the count of nodes with a lower z.
        /// </summary>
        public Pair<int, int> Insert(int z)
        {
            var id = _nodes.Count;
            var node = new Node();
            _nodes.Add(node);
            var index = PutNode(node, z);
            return new Pair<int, int>(id, index);
        }

        public int Update(int id, int z)
        {
            var node = _nodes[id];
            UnlinkNode(node);
            return PutNode(node, z);
        }

        private void UnlinkNode(Node node)
        {
            if (node.Next != null) node.Next.Prev = node.Prev;
            if (node.Prev != null) node.Prev.Next = node.Next;
            else node.Bucket.First = node.Next;

            node.Bucket.Size--;
            // Empty buckets are dropped so the search and the position count only see z values
            // that are in use.
            if (node.Bucket.Size == 0)
                _buckets.Remove(node.Bucket);
        }

        private int PutNode(Node node, int z)
        {
            var bucket = GetOrCreate(z);
            node.Bucket = bucket;
            node.Prev = null;
            node.Next = bucket.First;
            bucket.First = node;
            bucket.Size++;

            // With buckets z=1 (size 2) and z=5 (size 3), putting a node at z=5 returns 2.
            var prev = 0;
            for (var i = 0; i < _buckets.Count; i++)
            {
                if (_buckets[i] == bucket) break;
                prev += _buckets[i].Size;
            }
            return prev;
        }

        private Bucket GetOrCreate(int z)
        {
            // Binary search over exclusive bounds. On a miss, lower+1 is the insertion point: for
            // Z values [1,5] and z=3, lower ends at 0 and upper at 1, so the new bucket goes at
            // index 1.
            int lower = -1, upper = _buckets.Count;
            while (upper - lower > 1)
            {
                var ave = (upper + lower) / 2;
                if (_buckets[ave].Z == z)
                    return _buckets[ave];
                if (_buckets[ave].Z > z)
                    upper = ave;
                else lower = ave;
            }

            var index = lower + 1;
            var bucket = new Bucket { Z = z };
            _buckets.Insert(index, bucket);
            return bucket;
        }
    }
}
