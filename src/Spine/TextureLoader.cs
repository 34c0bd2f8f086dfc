/*
 * Loader contract: Load receives an AtlasPage and a path, and Unload receives the texture as a
 * plain object.
 */
using System;

namespace Spine {
	public interface TextureLoader
	{
		void Load (AtlasPage page, String path);

		void Unload (Object texture);
	}
}
