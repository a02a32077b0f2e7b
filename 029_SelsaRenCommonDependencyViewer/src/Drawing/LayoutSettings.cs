namespace SelsaRen.Common.DependencyViewer.Drawing
{
	public struct DependencyForceDirectedLayoutSettings
	{
		public double ConnectedComponentDistance;
		public int Quality;
	}

	public struct DependencyHierarchicalLayoutSettings
	{
		public double ConnectedComponentDistance;
		public double ObjectDistance;
		public double LayerDistance;
	}

	public struct DependencyOrthogonalLayoutSettings
	{
		public double Distance;
		public double ConnectedComponentDistance;
		public double Overhang;
		public int QualityCrossMin;
	}

	public struct DependencyCircularLayoutSettings
	{
		public double ConnectedComponentDistance;
		public double LayerDistance;
		public double CircleDistance;
		public double ObjectDistance;
	}
}
