/*
 * Runs a depth-first search from an origin element, passing a running value through a
 * caller-supplied strategy delegate. A static visited set is shared by every search and is emptied
 * when each search finishes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Graph
{
    public static partial class GraphSearch
    {
        private static List<GraphNode> nodes = new List<GraphNode>();
        /// <summary>
        /// Because this set is static, DepthFirst must clear it after each run, or the next search
        /// would start with the last search's nodes still marked.
        /// </summary>
        private static HashSet<GraphNode> visited = new HashSet<GraphNode>();

        public static ReturnType DepthFirst<T, ReturnType>(
            T origin,
            ReturnType startValue,
            Method<T, ReturnType>.Delegate strategy,
            bool includeTouching = false)
            where T : GraphElement<T>
        {
            // The return value comes straight from Descend and visited is cleared afterwards.
            var result = Descend(origin, startValue, strategy, includeTouching);
            visited.Clear();
            return result;
        }

        static IEnumerable<GraphNode> GetNeighbors(GraphNode origin, bool includeTouching)
        {
            if (includeTouching)
            {
                // Touching nodes come after the regular neighbors, and Concat is lazy, so neither
                // collection is read until the result is enumerated.
                return origin.Neighbors.Concat(origin.Touching);
            }
            else
            {
                return origin.Neighbors;
            }
        }

        public static class Method<T, ReturnType>
        where T : GraphElement<T>
        {
            /// <summary>
            /// The value is passed by ref so the strategy can update the running result in place.
            /// </summary>
            public delegate bool Delegate(T instance, ref ReturnType value);
        }
    }
}
