using System;
using System.Collections.Generic;
using System.Linq;
using Graph;
using Util;
using Util.Extensions;
using Xunit;

namespace Game.Tests
{
	public class HelperTests
	{
		public class Payload
		{
			public string name;
			public int count;
		}

		[Fact]
		public void SerializeUtilRoundTripsThroughDictionaries()
		{
			IDictionary<string, object> generic = SerializeUtil.ToGenericObject(new Payload { name = "a", count = 3 });
			Assert.Equal("a", generic["name"]);
			Assert.Equal(3L, generic["count"]);

			Payload back = generic.FromGenericObject<Payload>();
			Assert.Equal("a", back.name);
			Assert.Equal(3, back.count);
		}

		[Fact]
		public void XmlUtilDeserializesAndRejectsDtds()
		{
			Payload payload = XmlUtil.Deserialize<Payload>("<Payload><name>b</name><count>4</count></Payload>");
			Assert.Equal("b", payload.name);
			Assert.Equal(4, payload.count);

			Assert.ThrowsAny<Exception>(() => XmlUtil.Deserialize<Payload>(
				"<!DOCTYPE Payload [<!ENTITY x \"y\">]><Payload><name>&x;</name></Payload>"));
		}

		[Fact]
		public void ReflectionUtilFindsConcreteDerivedTypes()
		{
			List<Type> types = ReflectionUtil.GetDerivedTypes<GameEvent>().ToList();
			Assert.Contains(typeof(GSInitializedEvent), types);
			Assert.Contains(typeof(GameEvent), types);
			Assert.DoesNotContain(typeof(Analytics.Events.SocialEvent), types);
		}

		[Fact]
		public void ObjectCacheCreatesOnceOrThrowsWithoutCallback()
		{
			var cache = new ObjectCache<int, string>();
			Assert.Throws<KeyNotFoundException>(() => cache.Get(1));

			int created = 0;
			cache.OnMissingKey = key => { created++; return "v" + key; };
			Assert.Equal("v1", cache.Get(1));
			Assert.Equal("v1", cache.Get(1));
			Assert.Equal(1, created);
		}

		[Fact]
		public void ListExtensionsSwapSortAndTryAdd()
		{
			var list = new List<int> { 1, 2, 3 };
			list.Swap(3, 0);
			Assert.Equal(new[] { 3, 2, 1 }, list);
			list.Swap(9, 0);
			Assert.Equal(new[] { 3, 2, 1 }, list);

			list.SortOn(x => -x);
			Assert.Equal(new[] { 3, 2, 1 }, list);
			list.SortOn(x => x);
			Assert.Equal(new[] { 1, 2, 3 }, list);

			Assert.False(list.TryAdd(2));
			Assert.True(list.TryAdd(4));
			Assert.Equal(4, list.Count);
		}

		[Fact]
		public void DateTimeExtensionsGiveUnixTimeFromAnyKind()
		{
			var utc = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			Assert.Equal(1577836800, utc.UnixTime());
			Assert.Equal(1577836800, utc.ToLocalTime().UnixTime());
		}

		[Fact]
		public void NumberUtilRoundsLabelsDown()
		{
			Assert.Equal("999", NumberUtil.FormatNumber(999));
			Assert.Equal("123K", NumberUtil.FormatNumber(123456));
			Assert.Equal("1.23M", NumberUtil.FormatNumber(1239999L));
			Assert.Equal("2B", NumberUtil.FormatNumber(2000000000L));
			Assert.Equal("0", NumberUtil.FormatNumber(0));
		}

		[Fact]
		public void LongExtensionsClampAndLerp()
		{
			Assert.Equal(5L, 9L.Clamp(0, 5));
			Assert.Equal(0L, (-3L).Clamp(0, 5));
			Assert.Equal(12L, 10L.Lerp(20, 0.25));
			Assert.Equal(20L, 10L.Lerp(20, 3));
		}

		[Fact]
		public void EnumerableForEachRunsInOrder()
		{
			var seen = new List<int>();
			new[] { 3, 1, 2 }.AsEnumerable().ForEach(seen.Add);
			Assert.Equal(new[] { 3, 1, 2 }, seen);
		}

		[Fact]
		public void PriorityQueueDequeuesLowestFirstAndKeepsTiesInOrder()
		{
			var queue = new PriorityQueue<string, int>((a, b) => a.CompareTo(b));
			queue.Enqueue("three", 3);
			queue.Enqueue("one", 1);
			queue.Enqueue("two", 2);
			queue.Enqueue("second two", 2);

			Assert.Equal("one", queue.Peek());
			Assert.Equal(new[] { "one", "two", "second two", "three" },
				new[] { queue.Dequeue(), queue.Dequeue(), queue.Dequeue(), queue.Dequeue() });
			Assert.Throws<InvalidOperationException>(() => queue.Dequeue());
		}

		private class Cell : GraphElement<Cell>
		{
			public readonly int value;

			public Cell(int value)
			{
				this.value = value;
			}

			public void Join(Cell other)
			{
				neighbors.Add(other);
				other.neighbors.Add(this);
			}

			public void Touch(Cell other)
			{
				touching.Add(other);
			}
		}

		[Fact]
		public void GraphSearchWalksConnectedCellsOnceAndStopsWhereTheStrategySays()
		{
			var a = new Cell(1);
			var b = new Cell(2);
			var c = new Cell(4);
			var d = new Cell(8);
			var touched = new Cell(16);
			a.Join(b);
			b.Join(c);
			c.Join(a);
			c.Join(d);
			a.Touch(touched);

			GraphSearch.Method<Cell, int>.Delegate sumAll = (Cell cell, ref int sum) => { sum += cell.value; return true; };
			Assert.Equal(15, GraphSearch.DepthFirst(a, 0, sumAll));
			Assert.Equal(31, GraphSearch.DepthFirst(a, 0, sumAll, true));

			// Not descending past a cell worth 2 or more leaves what lies only behind it unvisited.
			GraphSearch.Method<Cell, int>.Delegate small = (Cell cell, ref int sum) => { sum += cell.value; return cell.value < 2; };
			Assert.Equal(7, GraphSearch.DepthFirst(a, 0, small));
		}
	}
}
