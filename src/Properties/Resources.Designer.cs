//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx, as the resource designer writes it.
//------------------------------------------------------------------------------

namespace ASCOM.EncoderDsc.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("ASCOM.EncoderDsc.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap ASCOM
        {
            get { return (Bitmap)ResourceManager.GetObject("ASCOM", resourceCulture); }
        }

        internal static Bitmap andromeda
        {
            get { return (Bitmap)ResourceManager.GetObject("andromeda", resourceCulture); }
        }

        internal static Bitmap aquarius
        {
            get { return (Bitmap)ResourceManager.GetObject("aquarius", resourceCulture); }
        }

        internal static Bitmap aquila
        {
            get { return (Bitmap)ResourceManager.GetObject("aquila", resourceCulture); }
        }

        internal static Bitmap auriga
        {
            get { return (Bitmap)ResourceManager.GetObject("auriga", resourceCulture); }
        }

        internal static Bitmap bootes
        {
            get { return (Bitmap)ResourceManager.GetObject("bootes", resourceCulture); }
        }

        internal static Bitmap canis_major
        {
            get { return (Bitmap)ResourceManager.GetObject("canis_major", resourceCulture); }
        }

        internal static Bitmap canis_minor
        {
            get { return (Bitmap)ResourceManager.GetObject("canis_minor", resourceCulture); }
        }

        internal static Bitmap capricornus
        {
            get { return (Bitmap)ResourceManager.GetObject("capricornus", resourceCulture); }
        }

        internal static Bitmap carina
        {
            get { return (Bitmap)ResourceManager.GetObject("carina", resourceCulture); }
        }

        internal static Bitmap cassiopeia
        {
            get { return (Bitmap)ResourceManager.GetObject("cassiopeia", resourceCulture); }
        }

        internal static Bitmap centaurus
        {
            get { return (Bitmap)ResourceManager.GetObject("centaurus", resourceCulture); }
        }

        internal static Bitmap cetus
        {
            get { return (Bitmap)ResourceManager.GetObject("cetus", resourceCulture); }
        }

        internal static Bitmap corvus
        {
            get { return (Bitmap)ResourceManager.GetObject("corvus", resourceCulture); }
        }

        internal static Bitmap crux
        {
            get { return (Bitmap)ResourceManager.GetObject("crux", resourceCulture); }
        }

        internal static Bitmap cygnus
        {
            get { return (Bitmap)ResourceManager.GetObject("cygnus", resourceCulture); }
        }

        internal static Bitmap draco
        {
            get { return (Bitmap)ResourceManager.GetObject("draco", resourceCulture); }
        }

        internal static Bitmap gemini
        {
            get { return (Bitmap)ResourceManager.GetObject("gemini", resourceCulture); }
        }

        internal static Bitmap grus
        {
            get { return (Bitmap)ResourceManager.GetObject("grus", resourceCulture); }
        }

        internal static Bitmap leo
        {
            get { return (Bitmap)ResourceManager.GetObject("leo", resourceCulture); }
        }

        internal static Bitmap lepus
        {
            get { return (Bitmap)ResourceManager.GetObject("lepus", resourceCulture); }
        }

        internal static Bitmap lyra
        {
            get { return (Bitmap)ResourceManager.GetObject("lyra", resourceCulture); }
        }

        internal static Bitmap orion
        {
            get { return (Bitmap)ResourceManager.GetObject("orion", resourceCulture); }
        }

        internal static Bitmap pegasus
        {
            get { return (Bitmap)ResourceManager.GetObject("pegasus", resourceCulture); }
        }

        internal static Bitmap perseus
        {
            get { return (Bitmap)ResourceManager.GetObject("perseus", resourceCulture); }
        }

        internal static Bitmap phoenix
        {
            get { return (Bitmap)ResourceManager.GetObject("phoenix", resourceCulture); }
        }

        internal static Bitmap piscis_austrinus
        {
            get { return (Bitmap)ResourceManager.GetObject("piscis_austrinus", resourceCulture); }
        }

        internal static Bitmap sagittarius
        {
            get { return (Bitmap)ResourceManager.GetObject("sagittarius", resourceCulture); }
        }

        internal static Bitmap scorpius
        {
            get { return (Bitmap)ResourceManager.GetObject("scorpius", resourceCulture); }
        }

        internal static Bitmap taurus
        {
            get { return (Bitmap)ResourceManager.GetObject("taurus", resourceCulture); }
        }

        internal static Bitmap ursa_major
        {
            get { return (Bitmap)ResourceManager.GetObject("ursa_major", resourceCulture); }
        }

        internal static Bitmap ursa_minor
        {
            get { return (Bitmap)ResourceManager.GetObject("ursa_minor", resourceCulture); }
        }

        internal static Bitmap virgo
        {
            get { return (Bitmap)ResourceManager.GetObject("virgo", resourceCulture); }
        }
    }
}
