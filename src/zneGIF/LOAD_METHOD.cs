namespace zneGIF
{
	/// <summary>
	/// Method to load an animated gif.
	/// </summary>
	public enum LOAD_METHOD
	{
		/// <summary>
		/// Choices for how many frames of a gif are decoded before it first appears.
		/// </summary>
		NO_FRAME_AT_FIRST,
		ONE_FRAME_AT_FIRST,
		ALL_FRAME_AT_FIRST,
	};
}
