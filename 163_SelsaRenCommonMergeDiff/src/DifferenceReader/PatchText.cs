/*
 * Applies the reader's differences to the left text as patches, restores whitespace from the raw
 * right lines, and raises WorkCompleted with a PatchEventArgs holding the result.
 */
using System;
using SelsaRen.Common.MergeDiff.Algorithm;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
	public class PatchText : IPatchText
	{
		/// <summary>
		/// It handles all differences.
		/// </summary>
		private IDifferenceReader m_diffReader;

		public PatchText(IDifferenceReader diffReader)
		{
			m_diffReader = diffReader;
		}

		public event EventHandler ReportBatchProgressEventHandler;
		public event EventHandler WorkCompletedEventHandler;

		protected virtual void OnReportBatchProgressChanged(DifferentEventArgs e)
		{
			ReportBatchProgressEventHandler?.Invoke(this, e);
		}

		protected virtual void OnWorkCompletedChanged(System.EventArgs e)
		{
			WorkCompletedEventHandler?.Invoke(this, e);
		}

		private string m_patchedString = string.Empty;
		public void Patch()
		{
			InternalPatch();

			OnWorkCompletedChanged(new PatchEventArgs() { PatchedString = m_patchedString });
		}

		private void InternalPatch()
		{
			m_diffReader.Match(false);

			var patches = m_diffReader.Dmp.PatchMake(m_diffReader.DiffIO.Differences);
			var patchText = m_diffReader.Dmp.PatchToText(patches);
			var parsedPatches = m_diffReader.Dmp.PatchFromText(patchText);

			// PatchApply returns the patched string in element 0 and per-patch success flags in
			// element 1; only the string is used, so failed hunks are not reported.
			object[] patched = m_diffReader.Dmp.PatchApply(parsedPatches, m_diffReader.DiffIO.Text1);

			// Each raw right line is compared with the same-numbered patched line, and leading or
			// repeated whitespace is reinserted where the two differ.
			var sh = new SimpleSpaceHandler(m_diffReader.DiffIO.RawRightLines, patched[0].ToString());
			sh.ReconstructSpaces();

			m_patchedString = sh.reconstructedText;
		}
	}
}
