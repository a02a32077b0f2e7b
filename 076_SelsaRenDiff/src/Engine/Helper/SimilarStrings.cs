/*
 * Scores how alike two strings are, from 0 to 100, by checking case-insensitively which substrings
 * of lengths 1 to 4 in each string also occur in the other, in both directions.
 */
namespace SelsaRen.Diff.Engine.Helper
{
	internal abstract class SimilarStrings
	{
		private const int MaxMatching = 4;

		/// <summary>
		/// Sums matched and total windows over all lengths and both directions, then returns
		/// matched*100/total; "ab" against "ab" gives 6 of 6, so 100. An empty string on either
		/// side gives 0.
		/// </summary>
		internal static int IndistinctMatching(string StrA, string StrB)
		{			
			if (StrA.Length == 0 || StrB.Length == 0) return 0;

			RetCount ret = new RetCount(0, 0);

      for (int i = 1;i <= MaxMatching;i++)
      {
        RetCount ret2 = Matching(StrA, StrB, i);
        ret.CountLike = ret.CountLike + ret2.CountLike;
        ret.SubRows = ret.SubRows + ret2.SubRows;
        ret2 = Matching(StrB, StrA, i);
        ret.CountLike = ret.CountLike + ret2.CountLike;
        ret.SubRows = ret.SubRows + ret2.SubRows;
      };
			
			if(ret.SubRows == 0) return 0;

      return ret.CountLike * 100 / ret.SubRows;
		}

    /// <summary>
    /// Each window of StrA counts at most once, because the search stops at its first match; when
    /// Len exceeds StrA's length, no windows are counted.
    /// </summary>
    private static RetCount Matching(string StrA, string StrB, int Len)
    {
      RetCount ret = new RetCount(0, 0);

      for (int i = 1;i <= StrA.Length - Len + 1;i ++)
      {
        string patern = StrA.Substring(i - 1, Len);
        for (int j = 1;j <= StrB.Length - Len + 1;j++)
        {
          string patern2 = StrB.Substring(j - 1, Len);
          if (patern.ToUpper() == patern2.ToUpper())
          {
            ret.CountLike ++;
            break;
          }
        }
        ret.SubRows ++;
      };

      return ret;
    }


    private struct RetCount
    {
      internal int SubRows;
      
      internal int CountLike;
      
      internal RetCount(int SubRows, int CountLike)
      {
        this.SubRows = SubRows;
        this.CountLike = CountLike;
      }
    }
	}
}
