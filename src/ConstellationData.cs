/*
 * Pairs an image with a list and a name that stays null until set. StarList returns the list
 * itself, so callers fill it in place.
 */
using System.Collections;
using System.Drawing;

namespace ASCOM.EncoderDsc
{
	/// <summary>
	/// Summary description for ConstellationData.
	/// </summary>
	public class ConstellationData
	{
		public ConstellationData(Image a_image)
		{
			m_image			= a_image;
			m_list			= new ArrayList();
		}

		public ArrayList StarList { get { return m_list; } }
		public Image	ConstImage { get { return m_image; } }
		public string	Name { get { return m_sName; } set { m_sName = value; } }

		// private variables
		private ArrayList	m_list;
		private string		m_sName;
		private Image		m_image;
	}
}
