/*
 * Builds a fixed lookup of constellations, each holding a short list of bright stars with readable
 * labels and numeric coordinates. All the work happens in the constructor, and each constellation
 * goes through the same steps. A ConstellationData is created from a project resource and given a
 * Name. AlignmentStar entries are appended to its StarList. The object is then stored in a
 * Hashtable under that Name. ConstTable exposes the finished table, and no member of this class
 * changes it after construction.
 */
using System.Collections;
using System.Drawing;

namespace ASCOM.EncoderDsc
{
    /// <summary>
    /// Keeps no state beyond the table, so two instances build two independent sets of
    /// ConstellationData and AlignmentStar objects; callers that only read can share one instance
    /// instead of rebuilding the data.
    /// </summary>
    public class AlignmentStarTable
    {
        /// <summary>
        /// Maps a constellation name string to its ConstellationData. The non-generic Hashtable
        /// returns values as object, so readers must cast them. The default comparer makes keys
        /// case-sensitive, so "ursa major" does not find "Ursa Major". Enumeration does not follow
        /// the order in which the constructor inserts entries.
        /// </summary>
        private Hashtable m_constHashTable;
        
        /// <summary>
        /// Runs 32 blocks, one per constellation, with between two and six stars each (Draco has
        /// six; Canis Minor, Corvus, Grus, Piscis Austrinus, Ursa Minor and Virgo have two). Name
        /// must be set before the store step because the key is read from constData.Name at that
        /// moment. Renaming the object afterwards would leave it filed under its old key.
        /// </summary>
        public AlignmentStarTable()
        {
            // Created before any block runs, so each store step below has a table to write into.
            m_constHashTable = new Hashtable();

            // Reused by every block. Each block assigns a fresh ConstellationData, so the objects
            // already stored in the table are not affected when the variable moves on to the next
            // constellation.
            ConstellationData constData;

            // The resource property is the only per-constellation input besides Name and the
            // stars, and each block passes a different one; the resource name is not used as the
            // key.
            constData = new ConstellationData(Properties.Resources.andromeda);
            // This exact string, with its capitals and any spaces, becomes the key under which
            // callers must look the constellation up.
            constData.Name = "Andromeda";
            // Label lines are joined with \r\n: the proper name if the star has one, then the
            // designation, then right ascension and declination as text. The two doubles match
            // that text in radians. 00h 08m 23.3s is 0.139806 h, and times π/12 that gives
            // 0.036601. +29° 05' 26" is 29.0906°, and times π/180 that gives 0.507726. The Point
            // and ELabelPosition are passed through unchanged for whatever reads StarList.
            constData.StarList.Add(new AlignmentStar("Alpheratz\r\nalpha And\r\n00h 08m 23.3s +29° 05' 26\"", 0.03660100870, 0.50772596060, new Point(359, 352), ELabelPosition.TopRight));
            // A star without a proper name gets a two-line label that starts with its designation,
            // so code that splits a label cannot assume a fixed line count.
            constData.StarList.Add(new AlignmentStar("delta And\r\n00h 39m 19.7s +30° 51' 40\"", 0.171602226, 0.538627983700, new Point(259, 323), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Mirach\r\nbeta And\r\n01h 09m 43.9s +35° 37' 14\"", 0.3042617931, 0.62169595730, new Point(170, 243), ELabelPosition.BottomLeft));
            constData.StarList.Add(new AlignmentStar("Almach\r\ngamma1 And\r\n02h 03m 54.0s +42° 19' 47\"", 0.54061573420, 0.738793002200, new Point(34, 108), ELabelPosition.TopRight));
            // The Hashtable indexer adds the key or replaces an existing value. A later block
            // reusing a name would therefore silently overwrite this entry rather than throw, as
            // Hashtable.Add would.
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.aquarius);
            constData.Name = "Aquarius";
            // The sign lives in the double even when the degrees are zero. -00° 19' 11" is
            // -0.3197°, which gives -0.0055802 radians; only the minus in the text shows it is
            // south, so the conversion must not take the sign from the degree field alone.
            constData.StarList.Add(new AlignmentStar("Sadalmelik\r\nalpha Aqr\r\n22h 05m 47.0s -00° 19' 11\"", 5.784821066, -0.0055802053, new Point(392, 46), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Skat\r\ndelta Aqr\r\n22h 54m 39.0s -15° 49' 15\"", 5.9980421223, -0.27612562390, new Point(210, 277), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("gamma Aqr\r\n22h 21m 39.4s -01° 23' 14\"", 5.85408154830, -0.02421159450, new Point(331, 62), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("lambda Aqr\r\n22h 52m 36.9s -07° 34' 47\"", 5.98916275980, -0.13229110520, new Point(216, 155), ELabelPosition.TopRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.aquila);
            constData.Name = "Aquila";
            // 19h 50m 47.0s is 19.84639 h, which times π/12 gives 5.195772; right ascension values
            // run from 0 up to just under 2π.
            constData.StarList.Add(new AlignmentStar("Altair\r\nalpha Aql\r\n19h 50m 47.0s +08° 52' 06\"", 5.1957724610, 0.1547816160, new Point(218, 122), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("lambda Aql\r\n19h 06m 14.9s -04° 52' 57\"", 5.0014518660, -0.085215701, new Point(385, 330), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("zeta Aql\r\n19h 05m 24.6s +13° 51' 49\"", 4.997793946, 0.24196566, new Point(386, 45), ELabelPosition.BottomLeft));
            constData.StarList.Add(new AlignmentStar("theta Aql\r\n20h 11m 18.3s -00° 49' 17\"", 5.2853151240, -0.0143359410, new Point(139, 268), ELabelPosition.TopRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.auriga);
            constData.Name = "Auriga";
            // Capella follows the same conversion: 05h 16m 41.4s is 5.27817 h, giving 1.381821
            // radians.
            constData.StarList.Add(new AlignmentStar ("Capella\r\nalpha Aur\r\n05h 16m 41.4s +45° 59' 53\"", 1.3818208020, 0.8028175190, new Point(333, 173), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Menkalinan\r\nbeta Aur\r\n05h 59m 31.7s +44° 56' 51\"", 1.5687382930, 0.7844818660, new Point(221, 198), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("theta Aur\r\n05h 59m 43.3s +37° 12' 45\"", 1.5695818690, 0.6494806480, new Point(220, 313), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("iota Aur\r\n04h 56m 59.6s +33° 09' 58\"", 1.2958778810, 0.5788578390, new Point(420, 358), ELabelPosition.TopRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.bootes);
            constData.Name = "Bootes";
            constData.StarList.Add(new AlignmentStar("Arcturus\r\nalpha Boo\r\n14h 15m 39.7s +19° 10' 57\"", 3.7335283420, 0.3347977840, new Point(343, 303), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Nekkar\r\nbeta Boo\r\n15h 01m 56.8s +40° 23' 26\"", 3.9354847530, 0.7049481810, new Point(261, 129), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Izar\r\nepsilon Boo\r\n14h 44m 59.2s +27° 04' 27\"", 3.8614827920, 0.4725333510, new Point(286, 239), ELabelPosition.BottomLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.canis_major);
            // The key contains a space ("Canis Major") while the resource property uses an
            // underscore; only the Name string matters for lookups.
            constData.Name = "Canis Major";
            // Southern example: 06h 45m 08.9s is 6.75247 h, giving 1.767793; -16° 42' 58" is
            // -16.7161°, giving -0.291751.
            constData.StarList.Add(new AlignmentStar("Sirius\r\nalpha CMa\r\n06h 45m 08.9s -16° 42' 58\"", 1.767793094, -0.2917511770, new Point(319, 102), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Mirzam\r\nbeta CMa\r\n06h 22m 42.0s -17° 57' 21\"", 1.6698437620, -0.3133884120, new Point(414, 127), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Adhara\r\nepsilon CMa\r\n06h 58m 37.5s -28° 58' 20\"", 1.8265961450, -0.5056606690, new Point(266, 318), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Wezen\r\ndelta CMa\r\n07h 08m 23.5s -26° 23' 36\"", 1.8692112680, -0.4606505670, new Point(227, 273), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.canis_minor);
            constData.Name = "Canis Minor";
            // This group has two stars, the fewest of any group here.
            constData.StarList.Add(new AlignmentStar("Procyon\r\nalpha CMi\r\n07h 39m 18.1s +05° 13' 30\"", 2.0040815860, 0.0911934530, new Point(254, 266), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Gomeisa\r\nbeta CMi\r\n07h 27m 09.0s +08° 17' 22\"", 1.9510599380, 0.1446780990, new Point(374, 147), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.capricornus);
            constData.Name = "Capricornus";
            constData.StarList.Add(new AlignmentStar("Deneb Algedi\r\ndelta Cap\r\n21h 47m 02.4s -16° 07' 38\"", 5.7030378640, -0.28147312700, new Point(33, 119), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Dabih\r\nbeta1 Cap\r\n20h 21m 00.7s -14° 46' 53\"", 5.327668447, -0.2579839040, new Point(543, 84), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("zeta Cap\r\n21h 26m 40.0s -22° 24' 41\"", 5.614142427, -0.39115252600, new Point(160, 267), ELabelPosition.TopRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.carina);
            constData.Name = "Carina";
            constData.StarList.Add(new AlignmentStar("Canopus\r\nalpha Car\r\n06h 24m 16.8s -52° 42' 10\"", 1.6767401390, -0.9198380060, new Point(523, 68), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Miaplacidus\r\nbeta Car\r\n09h 13m 23.3s -69° 46' 05\"", 2.4146113150, -1.2176820640, new Point(272, 316), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Aspidiske\r\niota Car\r\n09h 17m 28.2s -59° 19' 38\"", 2.4324248720, -1.0354539430, new Point(207, 185), ELabelPosition.BottomLeft));
            constData.StarList.Add(new AlignmentStar("Avior\r\nepsilon Car\r\n08h 22m 48.1s -59° 32' 58\"", 2.1939611910, -1.0393327730, new Point(299, 158), ELabelPosition.TopRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.cassiopeia);
            constData.Name = "Cassiopeia";
            constData.StarList.Add(new AlignmentStar("epsilon Cas\r\n01h 54m 23.7s +63° 40' 12\"", 0.4991423490, 1.1112511350, new Point(200, 183), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Ruchbah\r\ndelta Cas\r\n01h 25m 49.0s +60° 14' 07\"", 0.3744458470, 1.0513039230, new Point(247, 250), ELabelPosition.BottomLeft));
            constData.StarList.Add(new AlignmentStar("Navi\r\ngamma Cas\r\n00h 56m 42.5s +60° 43' 00\"", 0.24743678200, 1.0597057440, new Point(308, 246), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Schedar\r\nalpha Cas\r\n00h 40m 30.4s +56° 32' 14\"", 0.1767436760, 0.9867606780, new Point(345, 316), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Caph\r\nbeta Cas\r\n00h 09m 10.7s +59° 08' 59\"", 0.0400480340, 1.0323574040, new Point(410, 264), ELabelPosition.TopRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.centaurus);
            constData.Name = "Centaurus";
            // 14h 39m 36.5s is 14.66014 h, giving 3.838015; -60° 50' 02" is -60.8339°, giving
            // -1.061752.
            constData.StarList.Add(new AlignmentStar("Rigil Kent\r\nalpha Cen\r\n14h 39m 36.5s -60° 50' 02\"", 3.8380153860, -1.0617516580, new Point(165, 361), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Hadar\r\nbeta Cen\r\n14h 03m 49.4s -60° 22' 23\"", 3.6818738680, -1.0537085990, new Point(222, 339), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("epsilon Cen\r\n13h 39m 53.3s -53° 27' 59\"", 3.5774377290, -0.9331645250, new Point(251, 240), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Menkent\r\ntheta Cen\r\n14h 06m 40.9s -36° 22' 12\"", 3.69434570, -0.63477624900, new Point(156, 23), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("gamma Cen\r\n12h 41m 31.0s -48° 57' 36\"", 3.3227432860, -0.8545132020, new Point(372, 179), ELabelPosition.TopRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.cetus);
            constData.Name = "Cetus";
            constData.StarList.Add(new AlignmentStar("Diphda\r\nbeta Cet\r\n00h 43m 35.4s -17° 59' 12\"", 0.1901972550, -0.31392655500, new Point(461, 337), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Menkar\r\nalpha Cet\r\n03h 02m 16.8s +04° 05' 23\"", 0.7953465400, 0.0713791180, new Point(74, 93), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("eta Cet\r\n01h 08m 35.4s -10° 10' 56\"", 0.2992803330, -0.1777133030, new Point(396, 249), ELabelPosition.TopRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.corvus);
            constData.Name = "Corvus";
            constData.StarList.Add(new AlignmentStar("Gienah\r\ngamma Crv\r\n12h 15m 48.4s -17° 32' 31\"", 3.2105622480, -0.3061646880, new Point(341, 152), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("beta Crv\r\n12h 34m 23.2s -23° 23' 48\"", 3.2916327920, -0.4083488670, new Point(212, 326), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.crux);
            constData.Name = "Crux";
            constData.StarList.Add(new AlignmentStar("Acrux\r\nalpha Cru\r\n12h 27m 19.8s -63° 10' 01\"", 3.2608404570, -1.10246907900, new Point(306, 336), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Becrux\r\nbeta Cru\r\n12h 48m 29.2s -59° 45' 20\"", 3.3531536120, -1.0429316320, new Point(202, 205), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Gacrux\r\ngamma Cru\r\n12h 31m 53.5s -57° 10' 51\"", 3.2807487000, -0.99799590500, new Point(284, 100), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("delta Cru\r\n12h 15m 50.7s -58° 49' 02\"", 3.2107268180, -1.0265519450, new Point(366, 166), ELabelPosition.BottomRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.cygnus);
            constData.Name = "Cygnus";
            constData.StarList.Add(new AlignmentStar("Deneb\r\nalpha Cyg\r\n20h 41m 25.9s +45° 16' 49\"", 5.4167675050, 0.7902899330, new Point(266, 157), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Sadr\r\ngamma Cyg\r\n20h 22m 13.7s +40° 15' 24\"", 5.3329771570, 0.7026113790, new Point(316, 227), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("epsilon Cyg\r\n20h 46m 12.7s +33° 58' 13\"", 5.4376241900, 0.5928931950, new Point(250, 317), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("delta Cyg\r\n19h 44m 58.5s +45° 07' 51\"", 5.1704215540, 0.7876816360, new Point(407, 149), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Albireo\r\nbeta1 Cyg\r\n19h 30m 43.3s +27° 57' 35\"", 5.1082369270, 0.4879892110, new Point(488, 386), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.draco);
            constData.Name = "Draco";
            // Draco has six stars, the most of any group here.
            constData.StarList.Add(new AlignmentStar("Eltanin\r\ngamma Dra\r\n17h 57m 03.0s +51° 29' 20\"", 4.6995171760, 0.8986506390, new Point(39, 268), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Rastaban\r\nbeta Dra\r\n17h 30m 51.7s +52° 17' 16\"", 4.5852490160, 0.9125938800, new Point(74, 298), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Altais\r\ndelta Dra\r\n19h 12m 29.9s +67° 42' 01\"", 5.0287226360, 1.1815927520, new Point(157, 96), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("zeta Dra\r\n17h 08m 47.8s +65° 41' 23\"", 4.4889722910, 1.1465019370, new Point(206, 224), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Edasich\r\niota Dra\r\n15h 25m 21.0s +58° 53' 34\"", 4.0376010580, 1.0278728780, new Point(273, 362), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Giausar\r\nlambda Dra\r\n11h 32m 35.8s +69° 12' 45\"", 3.0220230560, 1.2079860090, new Point(552, 231), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.gemini);
            constData.Name = "Gemini";
            constData.StarList.Add(new AlignmentStar("Castor\r\nalpha Gem\r\n07h 34m 35.9s +31° 53' 18\"", 1.9835594230, 0.5565564100, new Point(156, 47), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Pollux\r\nbeta Gem\r\n07h 45m 19.0s +28° 01' 34\"", 2.0303269740, 0.4891479150, new Point(109, 115), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Alhena\r\ngamma Gem\r\n06h 37m 42.7s +16° 23' 57\"", 1.7353445140, 0.2862194530, new Point(392, 326), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("mu Gem\r\n06h 22m 57.6s +22° 30' 49\"", 1.670978226, 0.39293664, new Point(448, 211), ELabelPosition.BottomLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.grus);
            constData.Name = "Grus";
            constData.StarList.Add(new AlignmentStar("Al Nair\r\nalpha Grus\r\n22h 09m 02.6s -46° 53' 56\"", 5.799044717, -0.8185405740, new Point(388, 233), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("beta Grus\r\n22h 43m 26.3s -46° 49' 06\"", 5.9491234710, -0.8171355210, new Point(259, 239), ELabelPosition.BottomLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.leo);
            constData.Name = "Leo";
            constData.StarList.Add(new AlignmentStar("Regulus\r\nalpha Leo\r\n10h 08m 22.3s +11° 58' 02\"", 2.6545221650, 0.2088674300, new Point(402, 277), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Denebola\r\nbeta Leo\r\n11h 49m 03.6s +14° 34' 19\"", 3.0938578990, 0.2543284090, new Point(52, 231), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Zosma\r\ndelta Leo\r\n11h 14m 06.5s +20° 31' 25\"", 2.9413524830, 0.3582045880, new Point(178, 155), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Algieba\r\ngamma1 Leo\r\n10h 19m 58.4s +19° 50' 29\"", 2.7051439850, 0.3462975640, new Point(358, 166), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.lepus);
            constData.Name = "Lepus";
            constData.StarList.Add(new AlignmentStar("Arneb\r\nalpha Lep\r\n05h 32m 43.8s -17° 49' 20\"", 1.4518085006, -0.3110564485, new Point(292, 202), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Nihal\r\nbeta Lep\r\n05h 28m 14.7s -20° 45' 34\"", 1.4322389964, -0.3623206456, new Point(331, 310), ELabelPosition.TopRight));
            // The minutes here are written with one digit ("5m"), so the coordinate text is not
            // fixed-width across entries; only the doubles carry the values in a uniform form.
            constData.StarList.Add(new AlignmentStar("epsilon Lep\r\n05h 5m 27.7s -22° 22' 16\"", 1.3328279514, -0.3904495346, new Point(524, 375), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.lyra);
            constData.Name = "Lyra";
            // 18h 36m 56.3s is 18.61564 h, giving 4.873563; +38° 47' 01" is 38.78361°, giving
            // 0.676902.
            constData.StarList.Add(new AlignmentStar("Vega\r\nalpha Lyr\r\n18h 36m 56.3s +38° 47' 01\"", 4.873562865, 0.6769017100, new Point(374, 181), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("beta Lyr\r\n18h 50m 04.8s +33° 21' 46\"", 4.930904203, 0.5822903200, new Point(298, 344), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Sulafat\r\ngamma Lyr\r\n18h 58m 56.6s +32° 41' 22\"", 4.96957779, 0.57053843600, new Point(244, 363), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.orion);
            constData.Name = "Orion";
            constData.StarList.Add(new AlignmentStar("Betelgeuse\r\nalpha Ori\r\n05h 55m 10.3s +07° 24' 25\"", 1.5497287480, 0.1292755680, new Point(217, 135), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Bellatrix\r\ngamma Ori\r\n05h 25m 07.8s +06° 20' 59\"", 1.4186472490, 0.1108235590, new Point(323, 150), ELabelPosition.TopRight));
            // Rigel and Saiph lie south of the equator while Betelgeuse and Bellatrix lie north,
            // so the declinations within one group can change sign.
            constData.StarList.Add(new AlignmentStar("Rigel\r\nbeta Ori\r\n05h 14m 32.3s -08° 12' 06\"", 1.3724323850, -0.1431460870, new Point(361, 358), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Saiph\r\nkappa Ori\r\n05h 47m 45.4s -09° 40' 11\"", 1.5173747070, -0.1687684910, new Point(243, 380), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.pegasus);
            constData.Name = "Pegasus";
            constData.StarList.Add(new AlignmentStar("Markab\r\nalpha Peg\r\n23h 04m 45.7s +15° 12' 19\"", 6.0421626100, 0.2653821610, new Point(273, 262), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("Scheat\r\nbeta Peg\r\n23h 03m 46.5s +28° 04' 58\"", 6.0378574640, 0.4901369350, new Point(280, 120), ELabelPosition.TopRight));
            // Algenib lies just past 0h, so its right ascension is 0.0578 while the other Pegasus
            // stars are near 6.04. Values stay in the 0 to 2π range and are not made continuous
            // within a group, so any averaging or sorting by right ascension inside Pegasus has to
            // allow for the wrap.
            constData.StarList.Add(new AlignmentStar("Algenib\r\ngamma Peg\r\n00h 13m 14.2s +15° 11' 01\"", 0.0577558540, 0.2650040060, new Point(88, 249), ELabelPosition.BottomRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.perseus);
            constData.Name = "Perseus";
            constData.StarList.Add(new AlignmentStar("Mirfak\r\nalpha Per\r\n03h 24m 19.4s +49° 51' 40\"", 0.8915287260, 0.8702405580, new Point(302, 125), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Algol\r\nbeta Per\r\n03h 08m 10.1s +40° 57' 20\"", 0.8210392410, 0.7148092910, new Point(352, 247), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("epsilon Per\r\n03h 57m 51.2s +40° 00' 37\"", 1.0378309510, 0.6983110820, new Point(219, 264), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.phoenix);
            constData.Name = "Phoenix";
            // Stars are grouped by the block they appear in, not by the constellation in their
            // designation. alpha Eri is filed under Phoenix, so a lookup by "Eridanus" finds
            // nothing.
            constData.StarList.Add(new AlignmentStar("Achernar\r\nalpha Eri\r\n01h 37m 42.8s -57° 14' 12\"", 0.4263548470, -0.9989682860, new Point(98, 382), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Ankaa\r\nalpha Phe\r\n00h 26m 17.1s -42° 18' 22\"", 0.1146899480, -0.738380933, new Point(337, 26), ELabelPosition.BottomLeft));
            constData.StarList.Add(new AlignmentStar("beta Phe\r\n01h 06m 05.0s -46° 43' 06\"", 0.2883429370, -0.8153887380, new Point(177, 130), ELabelPosition.BottomRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.piscis_austrinus);
            constData.Name = "Piscis Austrinus";
            // 22h 57m 39.0s is 22.96083 h, giving 6.011132; -29° 37' 20" is -29.62222°, giving
            // -0.517005.
            constData.StarList.Add(new AlignmentStar("Fomalhaut\r\nalpha PsA\r\n22h 57m 39.0s -29° 37' 20\"", 6.0111321100, -0.51700530900, new Point(20, 173), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("beta PsA\r\n22h 31m 30.3s -32° 20' 46\"", 5.8970530270, -0.5645461390, new Point(233, 261), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.sagittarius);
            constData.Name = "Sagittarius";
            constData.StarList.Add(new AlignmentStar("Nunki\r\nsigma Sgr\r\n18h 55m 15.9s -26° 17' 48\"", 4.9535280330, -0.45896341600, new Point(277, 212), ELabelPosition.BottomLeft));
            constData.StarList.Add(new AlignmentStar("Kaus Borealis\r\nlambda Sgr\r\n18h 27m 58.2s -25° 25' 18\"", 4.8344311280, -0.44369178500, new Point(389, 202), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Alnasl\r\ngamma2 Sgr\r\n18h 05m 48.5s -30° 25' 27\"", 4.7377326160, -0.53100188100, new Point(469, 301), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Kaus Australis\r\nepsilon Sgr\r\n18h 24m 10.3s -34° 23' 05\"", 4.8178577730, -0.60012661500, new Point(390, 366), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.scorpius);
            constData.Name = "Scorpius";
            constData.StarList.Add(new AlignmentStar("Antares\r\nalpha Sco\r\n16h 29m 24.5s -26° 25' 55\"", 4.3171082660, -0.46132445800, new Point(353, 119), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("delta Sco\r\n16h 00m 20.0s -22° 37' 18\"", 4.1902446460, -0.39482256600, new Point(455, 74), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Shaula\r\nlamda Sco\r\n17h 33m 36.5s -37° 06' 14\"", 4.5972336110, -0.64758502600, new Point(161, 273), ELabelPosition.TopLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.taurus);
            constData.Name = "Taurus";
            constData.StarList.Add(new AlignmentStar("Aldebaran\r\nalpha Tau\r\n04h 35m 55.2s +16° 30' 33\"", 1.2039281180, 0.2881393150, new Point(273, 219), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Elnath\r\nbeta Tau\r\n05h 26m 17.5s +28° 36' 27\"", 1.4237159760, 0.4992950660, new Point(119, 34), ELabelPosition.BottomRight));
            constData.StarList.Add(new AlignmentStar("zeta Tau\r\n05h 37m 38.7s +21° 08' 33\"", 1.4732542380, 0.3690062370, new Point(68, 138), ELabelPosition.TopRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.ursa_major);
            constData.Name = "Ursa Major";
            constData.StarList.Add(new AlignmentStar("Dubhe\r\nalpha UMa\r\n11h 03m 43.7s +61° 55' 04\"", 2.8960611890, 1.0806690880, new Point(328, 68), ELabelPosition.TopLeft));
            constData.StarList.Add(new AlignmentStar("Phecda\r\ngamma UMa\r\n11h 53m 49.8s +53° 41' 41\"", 3.1146709500, 0.9371496940, new Point(238, 143), ELabelPosition.BottomLeft));
            constData.StarList.Add(new AlignmentStar("Alioth\r\nepsilon UMa\r\n12h 54m 01.7s +55° 57' 35\"", 3.3773357300, 0.9766814010, new Point(157, 84), ELabelPosition.TopRight));
            constData.StarList.Add(new AlignmentStar("Alkaid\r\neta UMa\r\n13h 47m 32.4s +49° 18' 48\"", 3.6108244230, 0.8606800320, new Point(36, 97), ELabelPosition.BottomRight));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.ursa_minor);
            constData.Name = "Ursa Minor";
            // +74° 04' 13" is 74.07028°, giving 1.292770 radians, near the π/2 (1.570796) that a
            // declination cannot exceed.
            constData.StarList.Add(new AlignmentStar("Kochab\r\nbeta UMi\r\n14h 50m 39.6s +74° 04' 13\"", 3.8862373780, 1.2927702250, new Point(425, 71), ELabelPosition.BottomLeft));
            constData.StarList.Add(new AlignmentStar("Pherkad\r\ngamma UMi\r\n15h 20m 38.7s +71° 45' 38\"", 4.0170716220, 1.2524579680, new Point(500, 76), ELabelPosition.BottomLeft));
            m_constHashTable[constData.Name] = constData;

            constData = new ConstellationData(Properties.Resources.virgo);
            constData.Name = "Virgo";
            constData.StarList.Add(new AlignmentStar("Spica\r\nalpha Vir\r\n13h 25m 11.6s -11° 09' 41\"", 3.5133186950, -0.19480298500, new Point(278, 313), ELabelPosition.TopLeft));
            // Spica is south and Vindemiatrix north of the equator, so the two Virgo declinations
            // have opposite signs.
            constData.StarList.Add(new AlignmentStar("Vindemiatrix\r\nepsilon Vir\r\n13h 02m 10.6s +10° 57' 33\"", 3.4128895410, 0.1912735420, new Point(340, 67), ELabelPosition.BottomLeft));
            // This is the last store; when the constructor returns, the table holds exactly 32
            // entries and nothing in this class adds to it.
            m_constHashTable[constData.Name] = constData;
        }


        /// <summary>
        /// Returns the constructor's Hashtable itself, not a copy. Adding, removing or replacing
        /// entries through it changes what every other holder of this instance sees.
        /// </summary>
        public Hashtable ConstTable
        {
            // The field is assigned only in the constructor and never reassigned, so this never
            // returns null.
            get { return m_constHashTable; }
        }
    }
}
