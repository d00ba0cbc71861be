using System.Drawing;
using System.Runtime.InteropServices;

namespace veltatra.UI
{
    /// <summary>
    /// 렌더러 공통 설정
    /// </summary>
    [ComVisible(false)]
    public class RendererRegistrator
    {
        /// <summary> 공용 팔레트</summary>
        public static readonly OfficePalette Palette;
        // 렌더링 방식
        private static RenderMode renderMode;
        // 스킨 버전
        private static SkinVersion skinVersion;
        // 스킨 종류
        private static SkinType skinType;

        /// <summary>
        /// 기본 설정값 초기화
        /// </summary>
        static RendererRegistrator()
        {
            // The static constructor sets the defaults before any member is read, so the skin
            // starts as Blue, the render mode as System and the version as v7.
            Palette = new OfficePalette();
            SkinType = veltatra.UI.SkinType.Blue;
            RenderMode = veltatra.UI.RenderMode.System;
            SkinVersion = veltatra.UI.SkinVersion.v7;
        }

        /// <summary>
        /// 렌더링 방식
        /// </summary>
        public static RenderMode RenderMode
        {
            get { return renderMode; }
            set { renderMode = value; }
        }

        /// <summary>
        /// 스킨 버전
        /// </summary>
        public static SkinVersion SkinVersion
        {
            get { return skinVersion; }
            set { skinVersion = value; }
        }

        /// <summary>
        /// 스킨 종류
        /// </summary>
        public static SkinType SkinType
        {
            get { return skinType; }
            set { skinType = value; }
        }

        /// <summary>
        /// 바탕 화면 색상으로 시스템 테마를 알려줍니다.
        /// </summary>
        public static SysThemeType ThemeType
        {
            get
            {
                // 바탕 화면 색상의 적색 값으로 판별
                switch (SystemColors.Desktop.R)
                {
                    // The theme is inferred only from the red channel of the desktop system color,
                    // and any value other than the three listed falls back to Blue.
                    case 58:
                        return SysThemeType.Classic;
                    case 88:
                        return SysThemeType.Silver;
                    case 157:
                        return SysThemeType.Olive;
                }
                return SysThemeType.Blue;
            }
        }
    }
}
