// Stand-in for SVG Importer's SVGRenderer and SVGAsset (SVGImporter); not its code. It keeps what it is told to draw.
using UnityEngine;

namespace SVGImporter
{
    public class SVGAsset : ScriptableObject
    {
    }

    public class SVGRenderer : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public SVGAsset vectorGraphics { get; set; }
    }
}
