using System;

public static class Utilities
{
	/// <summary>
	/// Sets the sprite to its own size, then scales it to fit width x height keeping its aspect.
	/// </summary>
	public static void AdjustSpriteSize(UISprite sprite, int width, int height)
	{
		sprite.MakePixelPerfect();
		float scale = Math.Min((float)width / sprite.width, (float)height / sprite.height);
		sprite.width = (int)(sprite.width * scale);
		sprite.height = (int)(sprite.height * scale);
	}
}
