using System;
using SelsaRen.Log;
using Xunit;

namespace SmallParts.Tests
{
	public class LsnTests
	{
		[Fact]
		public void Parse_ReadsHexParts_OrdersByPartsAndRoundTrips()
		{
			Lsn a = Lsn.Parse("0000002A:00000010:0001");
			Assert.Equal(0x2Au, a.Lsn1);
			Assert.Equal(0x10u, a.Lsn2);
			Assert.Equal((ushort)1, a.Lsn3);
			Assert.Equal(a, Lsn.Parse(a.ToString()));

			Lsn high = Lsn.Parse("1:0:0");
			Lsn low = Lsn.Parse("0:FFFFFFFF:FFFF");
			Assert.True(high > low);
			Assert.True(Lsn.Parse("2A:10:2") > a);
			Assert.Equal(1, a.CompareTo((object)null));
		}

		[Fact]
		public void Parse_MalformedInput_GivesZero()
		{
			Assert.True(Lsn.Parse("2A:10").IsZero);
			Assert.True(Lsn.Parse("2A:XYZ:1").IsZero);
			Assert.True(Lsn.Parse("2A:10:10000").IsZero);
		}

		[Fact]
		public void GetHashCode_LsnsDifferingInSlotOnly_Differ()
		{
			Assert.NotEqual(Lsn.Parse("2A:10:0").GetHashCode(), Lsn.Parse("2A:10:1").GetHashCode());
		}
	}
}
