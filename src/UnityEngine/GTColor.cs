/*
 * Holds named Color values as public static fields with lowercase color names. Being declared
 * inside the UnityEngine namespace, the class is visible to any file that already has using
 * UnityEngine. Each value uses the three-argument Color constructor, so alpha is 1 and every color
 * is opaque. Components read as byte values over 255, for example 0.5019608 × 255 = 128. The
 * fields are not readonly, so an assignment changes the color for every later reader.
 */
using UnityEngine;

/// <summary>
/// 색깔 참조시 사용한다.
/// </summary>
/// 
namespace UnityEngine
{
    /// <summary>
    /// Only static fields, no methods; a color is read by its field name, as there is no lookup
    /// from a name string.
    /// </summary>
    public class GTColor
    {
        /// <summary>
        /// black and white bound the range, with all channels 0 and all channels 1.
        /// </summary>
        public static	Color 	black	=	new Color(0f, 0f, 0f); 
        /// <summary>
        /// The gray group that follows keeps equal channels for its neutral shades, e.g. dimgray
        /// 0.4117647 is 105/255; the slate grays have red as their lowest channel.
        /// </summary>
        public static	Color 	darkslategray	=	new Color(0.1843137f, 0.3098039f, 0.3098039f); 
        public static	Color 	slategray	=	new Color(0.4392157f, 0.5019608f, 0.5647059f); 
        public static	Color 	lightslategray	=	new Color(0.4666667f, 0.5333334f, 0.6f); 
        public static	Color 	dimgray	=	new Color(0.4117647f, 0.4117647f, 0.4117647f); 
        public static	Color 	gray	=	new Color(0.5019608f, 0.5019608f, 0.5019608f); 
        /// <summary>
        /// darkgray is 169/255 ≈ 0.663, lighter than gray at 128/255 ≈ 0.502, so the dark prefix
        /// does not mean darker than gray; silver at 192/255 is lighter still.
        /// </summary>
        public static	Color 	darkgray	=	new Color(0.6627451f, 0.6627451f, 0.6627451f); 
        public static	Color 	silver	=	new Color(0.7529412f, 0.7529412f, 0.7529412f); 
        /// <summary>
        /// Spelled lightgrey, unlike gray and darkgray; callers must use the name as written.
        /// </summary>
        public static	Color 	lightgrey	=	new Color(0.827451f, 0.827451f, 0.827451f); 
        public static	Color 	gainsboro	=	new Color(0.8627451f, 0.8627451f, 0.8627451f); 
        public static	Color 	white	=	new Color(1f, 1f, 1f); 
        /// <summary>
        /// From here the near-whites differ from white by small amounts, e.g. snow is 1, 0.98, 0.98
        /// and ghostwhite keeps blue at 1.
        /// </summary>
        public static	Color 	seashell	=	new Color(1f, 0.9607843f, 0.9333333f); 
        public static	Color 	snow	=	new Color(1f, 0.9803922f, 0.9803922f); 
        public static	Color 	ghostwhite	=	new Color(0.972549f, 0.972549f, 1f); 
        public static	Color 	floralwhite	=	new Color(1f, 0.9803922f, 0.9411765f); 
        public static	Color 	whitesmoke	=	new Color(0.9607843f, 0.9607843f, 0.9607843f); 
        public static	Color 	aliceblue	=	new Color(0.9411765f, 0.972549f, 1f); 
        public static	Color 	azure	=	new Color(0.9411765f, 1f, 1f); 
        public static	Color 	oldlace	=	new Color(0.9921569f, 0.9607843f, 0.9019608f); 
        public static	Color 	mintcream	=	new Color(0.9607843f, 1f, 0.9803922f); 
        public static	Color 	papayawhip	=	new Color(1f, 0.9372549f, 0.8352941f); 
        public static	Color 	peachpuff	=	new Color(1f, 0.854902f, 0.7254902f); 
        public static	Color 	linen	=	new Color(0.9803922f, 0.9411765f, 0.9019608f); 
        /// <summary>
        /// palegoldenrod sits here among the pale yellows, apart from goldenrod and darkgoldenrod.
        /// </summary>
        public static	Color 	palegoldenrod	=	new Color(0.9333333f, 0.9098039f, 0.6666667f); 
        public static	Color 	mistyrose	=	new Color(1f, 0.8941177f, 0.8823529f); 
        public static	Color 	moccasin	=	new Color(1f, 0.8941177f, 0.7098039f); 
        public static	Color 	navajowhite	=	new Color(1f, 0.8705882f, 0.6784314f); 
        /// <summary>
        /// tan keeps blue at 140/255, making it one of the darker beige tones alongside burlywood
        /// and peru.
        /// </summary>
        public static	Color 	tan	=	new Color(0.8235294f, 0.7058824f, 0.5490196f); 
        public static	Color 	wheat	=	new Color(0.9607843f, 0.8705882f, 0.7019608f); 
        public static	Color 	lightgoldenrodyellow	=	new Color(0.9803922f, 0.9803922f, 0.8235294f); 
        public static	Color 	lightyellow	=	new Color(1f, 1f, 0.8784314f); 
        public static	Color 	cornsilk	=	new Color(1f, 0.972549f, 0.8627451f); 
        public static	Color 	antiquewhite	=	new Color(0.9803922f, 0.9215686f, 0.8431373f); 
        public static	Color 	beige	=	new Color(0.9607843f, 0.9607843f, 0.8627451f); 
        public static	Color 	lemonchiffon	=	new Color(1f, 0.9803922f, 0.8039216f); 
        public static	Color 	ivory	=	new Color(1f, 1f, 0.9411765f); 
        public static	Color 	khaki	=	new Color(0.9411765f, 0.9019608f, 0.5490196f); 
        public static	Color 	lavender	=	new Color(0.9019608f, 0.9019608f, 0.9803922f); 
        public static	Color 	lavenderblush	=	new Color(1f, 0.9411765f, 0.9607843f); 
        public static	Color 	bisque	=	new Color(1f, 0.8941177f, 0.7686275f); 
        public static	Color 	blanchedalmond	=	new Color(1f, 0.9215686f, 0.8039216f); 
        public static	Color 	burlywood	=	new Color(0.8705882f, 0.7215686f, 0.5294118f); 
        public static	Color 	peru	=	new Color(0.8039216f, 0.5215687f, 0.2470588f); 
        /// <summary>
        /// The cyan and blue group starts here; darkturquoise and deepskyblue have red at 0.
        /// </summary>
        public static	Color 	darkturquoise	=	new Color(0f, 0.8078431f, 0.8196079f); 
        public static	Color 	deepskyblue	=	new Color(0f, 0.7490196f, 1f); 
        public static	Color 	aquamarine	=	new Color(0.4980392f, 1f, 0.8313726f); 
        public static	Color 	dodgerblue	=	new Color(0.1176471f, 0.5647059f, 1f); 
        /// <summary>
        /// cyan and aqua below hold the same value 0, 1, 1, so the two names give the same color.
        /// </summary>
        public static	Color 	cyan	=	new Color(0f, 1f, 1f); 
        public static	Color 	honeydew	=	new Color(0.9411765f, 1f, 0.9411765f); 
        public static	Color 	lightskyblue	=	new Color(0.5294118f, 0.8078431f, 0.9803922f); 
        public static	Color 	paleturquoise	=	new Color(0.6862745f, 0.9333333f, 0.9333333f); 
        public static	Color 	lightcyan	=	new Color(0.8784314f, 1f, 1f); 
        public static	Color 	lightblue	=	new Color(0.6784314f, 0.8470588f, 0.9019608f); 
        public static	Color 	lightsteelblue	=	new Color(0.6901961f, 0.7686275f, 0.8705882f); 
        public static	Color 	turquoise	=	new Color(0.2509804f, 0.8784314f, 0.8156863f); 
        public static	Color 	mediumturquoise	=	new Color(0.282353f, 0.8196079f, 0.8f); 
        public static	Color 	aqua	=	new Color(0f, 1f, 1f); 
        public static	Color 	mediumslateblue	=	new Color(0.4823529f, 0.4078431f, 0.9333333f); 
        /// <summary>
        /// midnightblue has red and green at 25/255 ≈ 0.098 over a blue of 0.439.
        /// </summary>
        public static	Color 	midnightblue	=	new Color(0.09803922f, 0.09803922f, 0.4392157f); 
        public static	Color 	cornflowerblue	=	new Color(0.3921569f, 0.5843138f, 0.9294118f); 
        public static	Color 	mediumblue	=	new Color(0f, 0f, 0.8039216f); 
        public static	Color 	slateblue	=	new Color(0.4156863f, 0.3529412f, 0.8039216f); 
        public static	Color 	steelblue	=	new Color(0.2745098f, 0.509804f, 0.7058824f); 
        public static	Color 	blue	=	new Color(0f, 0f, 1f); 
        public static	Color 	darkslateblue	=	new Color(0.282353f, 0.2392157f, 0.5450981f); 
        public static	Color 	cadetblue	=	new Color(0.372549f, 0.6196079f, 0.627451f); 
        public static	Color 	skyblue	=	new Color(0.5294118f, 0.8078431f, 0.9215686f); 
        public static	Color 	royalblue	=	new Color(0.254902f, 0.4117647f, 0.8823529f); 
        public static	Color 	powderblue	=	new Color(0.6901961f, 0.8784314f, 0.9019608f); 
        /// <summary>
        /// navy at 128/255 is darker than darkblue at 139/255 ≈ 0.545; the same holds for purple
        /// and darkmagenta, maroon and darkred, and teal and darkcyan.
        /// </summary>
        public static	Color 	navy	=	new Color(0f, 0f, 0.5019608f); 
        public static	Color 	darkblue	=	new Color(0f, 0f, 0.5450981f); 
        /// <summary>
        /// The purple and violet group begins with blueviolet, whose blue 0.886 exceeds its red
        /// 0.541.
        /// </summary>
        public static	Color 	blueviolet	=	new Color(0.5411765f, 0.1686275f, 0.8862745f); 
        public static	Color 	darkmagenta	=	new Color(0.5450981f, 0f, 0.5450981f); 
        public static	Color 	darkorchid	=	new Color(0.6f, 0.1960784f, 0.8f); 
        public static	Color 	darkviolet	=	new Color(0.5803922f, 0f, 0.827451f); 
        /// <summary>
        /// magenta and fuchsia are equal at 1, 0, 1.
        /// </summary>
        public static	Color 	magenta	=	new Color(1f, 0f, 1f); 
        public static	Color 	fuchsia	=	new Color(1f, 0f, 1f); 
        public static	Color 	mediumvioletred	=	new Color(0.7803922f, 0.08235294f, 0.5215687f); 
        public static	Color 	mediumorchid	=	new Color(0.7294118f, 0.3333333f, 0.827451f); 
        public static	Color 	mediumpurple	=	new Color(0.5764706f, 0.4392157f, 0.8588235f); 
        /// <summary>
        /// Pinks and crimson follow; crimson is mostly red, with green 0.078 and blue 0.235.
        /// </summary>
        public static	Color 	crimson	=	new Color(0.8627451f, 0.07843138f, 0.2352941f); 
        public static	Color 	deeppink	=	new Color(1f, 0.07843138f, 0.5764706f); 
        public static	Color 	lightpink	=	new Color(1f, 0.7137255f, 0.7568628f); 
        public static	Color 	hotpink	=	new Color(1f, 0.4117647f, 0.7058824f); 
        public static	Color 	pink	=	new Color(1f, 0.7529412f, 0.7960784f); 
        public static	Color 	plum	=	new Color(0.8666667f, 0.627451f, 0.8666667f); 
        public static	Color 	purple	=	new Color(0.5019608f, 0f, 0.5019608f); 
        public static	Color 	violet	=	new Color(0.9333333f, 0.509804f, 0.9333333f); 
        public static	Color 	thistle	=	new Color(0.8470588f, 0.7490196f, 0.8470588f); 
        public static	Color 	orchid	=	new Color(0.854902f, 0.4392157f, 0.8392157f); 
        public static	Color 	indigo	=	new Color(0.2941177f, 0f, 0.509804f); 
        /// <summary>
        /// The reds and browns begin with brown, which keeps green and blue equal at 0.1647059
        /// (42/255).
        /// </summary>
        public static	Color 	brown	=	new Color(0.6470588f, 0.1647059f, 0.1647059f); 
        public static	Color 	darksalmon	=	new Color(0.9137255f, 0.5882353f, 0.4784314f); 
        public static	Color 	lightcoral	=	new Color(0.9411765f, 0.5019608f, 0.5019608f); 
        public static	Color 	indianred	=	new Color(0.8039216f, 0.3607843f, 0.3607843f); 
        public static	Color 	lightsalmon	=	new Color(1f, 0.627451f, 0.4784314f); 
        public static	Color 	palevioletred	=	new Color(0.8588235f, 0.4392157f, 0.5764706f); 
        public static	Color 	sandybrown	=	new Color(0.9568627f, 0.6431373f, 0.3764706f); 
        public static	Color 	salmon	=	new Color(0.9803922f, 0.5019608f, 0.4470588f); 
        public static	Color 	tomato	=	new Color(1f, 0.3882353f, 0.2784314f); 
        public static	Color 	orangered	=	new Color(1f, 0.2705882f, 0f); 
        /// <summary>
        /// red is 1, 0, 0; maroon and darkred below are the same hue at 128/255 and 139/255.
        /// </summary>
        public static	Color 	red	=	new Color(1f, 0f, 0f); 
        public static	Color 	maroon	=	new Color(0.5019608f, 0f, 0f); 
        public static	Color 	darkred	=	new Color(0.5450981f, 0f, 0f); 
        public static	Color 	firebrick	=	new Color(0.6980392f, 0.1333333f, 0.1333333f); 
        public static	Color 	chocolate	=	new Color(0.8235294f, 0.4117647f, 0.1176471f); 
        public static	Color 	saddlebrown	=	new Color(0.5450981f, 0.2705882f, 0.07450981f); 
        public static	Color 	sienna	=	new Color(0.627451f, 0.3215686f, 0.1764706f); 
        public static	Color 	rosybrown	=	new Color(0.7372549f, 0.5607843f, 0.5607843f); 
        public static	Color 	coral	=	new Color(1f, 0.4980392f, 0.3137255f); 
        /// <summary>
        /// darkorange differs from orange only in green, 140/255 against 165/255.
        /// </summary>
        public static	Color 	darkorange	=	new Color(1f, 0.5490196f, 0f); 
        public static	Color 	orange	=	new Color(1f, 0.6470588f, 0f); 
        public static	Color 	darkgoldenrod	=	new Color(0.7215686f, 0.5254902f, 0.04313726f); 
        /// <summary>
        /// gold and yellow share red 1 and blue 0; gold's green is 215/255.
        /// </summary>
        public static	Color 	gold	=	new Color(1f, 0.8431373f, 0f); 
        public static	Color 	yellow	=	new Color(1f, 1f, 0f); 
        /// <summary>
        /// The green group begins with chartreuse, which holds green at 1 and red at 127/255
        /// (0.4980392).
        /// </summary>
        public static	Color 	chartreuse	=	new Color(0.4980392f, 1f, 0f); 
        public static	Color 	lawngreen	=	new Color(0.4862745f, 0.9882353f, 0f); 
        /// <summary>
        /// lime is the full green channel 0, 1, 0; the field named green below is only half as
        /// bright.
        /// </summary>
        public static	Color 	lime	=	new Color(0f, 1f, 0f); 
        public static	Color 	limegreen	=	new Color(0.1960784f, 0.8039216f, 0.1960784f); 
        public static	Color 	springgreen	=	new Color(0f, 1f, 0.4980392f); 
        public static	Color 	mediumseagreen	=	new Color(0.2352941f, 0.7019608f, 0.4431373f); 
        public static	Color 	greenyellow	=	new Color(0.6784314f, 1f, 0.1843137f); 
        public static	Color 	darkseagreen	=	new Color(0.5607843f, 0.7372549f, 0.5607843f); 
        public static	Color 	lightgreen	=	new Color(0.5647059f, 0.9333333f, 0.5647059f); 
        public static	Color 	palegreen	=	new Color(0.5960785f, 0.9843137f, 0.5960785f); 
        public static	Color 	yellowgreen	=	new Color(0.6039216f, 0.8039216f, 0.1960784f); 
        public static	Color 	seagreen	=	new Color(0.1803922f, 0.5450981f, 0.3411765f); 
        public static	Color 	mediumspringgreen	=	new Color(0f, 0.9803922f, 0.6039216f); 
        public static	Color 	lightseagreen	=	new Color(0.1254902f, 0.6980392f, 0.6666667f); 
        public static	Color 	mediumaquamarine	=	new Color(0.4f, 0.8039216f, 0.6666667f); 
        public static	Color 	forestgreen	=	new Color(0.1333333f, 0.5450981f, 0.1333333f); 
        public static	Color 	darkcyan	=	new Color(0f, 0.5450981f, 0.5450981f); 
        public static	Color 	teal	=	new Color(0f, 0.5019608f, 0.5019608f); 
        public static	Color 	darkgreen	=	new Color(0f, 0.3921569f, 0f); 
        public static	Color 	darkolivegreen	=	new Color(0.3333333f, 0.4196078f, 0.1843137f); 
        /// <summary>
        /// green is 0, 128/255, 0, not the pure channel; lime gives that.
        /// </summary>
        public static	Color 	green	=	new Color(0f, 0.5019608f, 0f); 
        public static	Color 	olive	=	new Color(0.5019608f, 0.5019608f, 0f); 
        public static	Color 	olivedrab	=	new Color(0.4196078f, 0.5568628f, 0.1372549f); 
        public static	Color 	darkkhaki	=	new Color(0.7411765f, 0.7176471f, 0.4196078f); 
        /// <summary>
        /// goldenrod closes the class; darkgoldenrod and palegoldenrod are declared in other
        /// groups, so related shades are not always adjacent and the order is not alphabetical.
        /// </summary>
        public static	Color 	goldenrod	=	new Color(0.854902f, 0.6470588f, 0.1254902f); 
    }
}
