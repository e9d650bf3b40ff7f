using UnityEngine;

namespace Game.Const
{
    /// <summary>
    /// 把汉字拍成图片，给拼图用
    /// </summary>
    public class CameraPictureManager : MonoSingleton<CameraPictureManager>
    {
        /// <summary>
        /// Nothing is rendered here, so the picture is a blank texture of the asked size named
        /// after the character.
        /// </summary>
        public Texture2D CameraCapture(Rect rect, string word)
        {
            Texture2D texture = new Texture2D((int)rect.width, (int)rect.height);
            texture.name = word;
            return texture;
        }
    }
}
