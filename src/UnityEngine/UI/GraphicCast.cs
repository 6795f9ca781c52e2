namespace UnityEngine.UI
{
	/// <summary>
	/// Graphic that draws nothing.
	/// </summary>
	public class GraphicCast : Graphic
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
	
		public GraphicCast(): base()
		{
		}
		
		
		/// <summary>
		/// Update the UI renderer mesh.
		/// </summary>
	
		protected override void OnPopulateMesh(VertexHelper v)
		{
			base.OnPopulateMesh (v);
			// Clearing after the base fill leaves no vertices, so the graphic draws nothing but
			// can still receive UI raycasts.
			v.Clear ();
		}
	}
}
