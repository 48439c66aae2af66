namespace ViewerDisplay
{
	/// <summary>
	/// Summary description for Munition.
	/// </summary>
	public abstract class Munition
	{
		protected double m_positionX;
		protected double m_positionY;
		protected double m_orientation;
		/// <summary>
		/// Constructor
		/// </summary>
		public Munition(double positionX, 
						double positionY, 
						double orientation
		               )
		{
			m_positionX = positionX;
			m_positionY = positionY;
			m_orientation = orientation;
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		public Munition(Munition munition)
		{
			// Copies only the three values the class holds, so derived data is not copied here; a
			// subclass copy constructor has to add its own fields.
			m_positionX = munition.m_positionX;
			m_positionY = munition.m_positionY;
			m_orientation = munition.m_orientation;
		}
	}
}
