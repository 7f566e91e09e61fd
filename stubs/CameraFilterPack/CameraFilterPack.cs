// Stand-in for the Camera Filter Pack effects the game uses: camera components the game enables, disables and sets.
using UnityEngine;

public class CameraFilterPack_Color_RGB : MonoBehaviour
{
	public Color ColorRGB = new Color(1, 1, 1);
}

public class CameraFilterPack_Distortion_Water_Drop : MonoBehaviour { }

public class CameraFilterPack_Distortion_Lens : MonoBehaviour { }

public class CameraFilterPack_Blur_GaussianBlur : MonoBehaviour { }

public class CameraFilterPack_Pixelisation_OilPaint : MonoBehaviour { }

public class CameraFilterPack_Drawing_Manga_Color : MonoBehaviour { }

public class CameraFilterPack_Blur_Steam : MonoBehaviour { }
