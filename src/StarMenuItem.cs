/// <summary>
/// Shows a rendered glyph as its menu image, built from the rating, size and colour. Field
/// initializers run before the constructor, so the first image uses Star, 16 and black. Each setter
/// re-renders only when the value actually changes.
/// </summary>
internal sealed class StarMenuItem : global::System.Windows.Forms.ToolStripMenuItem
{
	public StarMenuItem()
	{
		UpdateImage();
	}
	
	private void UpdateImage()
	{
		Image = FontHelper.RenderGlyphBitmap(rating, starSize, starColor);
	}
	
	public FileCodes GetRating()
	{
		return rating;
	}
	
	public void SetRating(FileCodes value)
	{
		if (rating == value)
		{
			return;
		}
		rating = value;
		UpdateImage();
	}
	
	public int GetStarSize()
	{
		return starSize;
	}
	
	public void SetStarSize(int value)
	{
		if (starSize == value)
		{
			return;
		}
		starSize = value;
		UpdateImage();
	}
	
	public global::System.Drawing.Color GetStarColor()
	{
		return starColor;
	}
	
	public void SetStarColor(global::System.Drawing.Color value)
	{
		if (starColor == value)
		{
			return;
		}
		starColor = value;
		UpdateImage();
	}
	
	private FileCodes rating = FileCodes.Star;
	
	private global::System.Drawing.Color starColor = global::System.Drawing.Color.Black;
	
	private int starSize = 16;
}
