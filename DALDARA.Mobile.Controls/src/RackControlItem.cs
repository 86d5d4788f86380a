/*
 * Holds the placement of one item in a RackControl: mounting side, a reservation flag, a
 * blade-enclosure flag, a zero-based bottom position and a height. Each setter stores its value
 * and, when Parent is set, calls that RackControl's Refresh; a detached item only stores values.
 */
namespace DALDARA.Mobile.Controls
{
    public class RackControlItem
    {
        private bool m_frontMounted;
        private bool m_reservation;
        private int m_bottomUPosition;
        private int m_uHeight;
        private bool m_IsBladeEnclosure;
        private RackControl m_parent;

        /// <summary>
        /// Leaves every flag false, both numbers 0 and no parent.
        /// </summary>
        public RackControlItem()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="frontMounted"></param>
        /// <param name="reservation"></param>
        /// <param name="bottomUPosition">zero based bottom position</param>
        /// <param name="uHeight"></param>
        public RackControlItem(bool frontMounted, bool reservation, int bottomUPosition, int uHeight)
        {
            m_frontMounted = frontMounted;
            m_reservation = reservation;
            m_bottomUPosition = bottomUPosition;
            m_uHeight = uHeight;
        }

        public bool FrontMounted
        {
            get
            {
                return m_frontMounted;
            }
            set
            {
                m_frontMounted = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }

        public bool IsBladeEnclosure
        {
            get
            {
                return m_IsBladeEnclosure;
            }
            set
            {
                m_IsBladeEnclosure = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }

        public bool Reservation
        {
            get
            {
                return m_reservation;
            }
            set
            {
                m_reservation = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }

        /// <summary>
        /// There is no range check: negative or overlapping positions are stored as given.
        /// </summary>
        public int BottomUPosition
        {
            get { return m_bottomUPosition; }
            set
            {
                m_bottomUPosition = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }

        public int UHeight
        {
            get { return m_uHeight; }
            set
            {
                m_uHeight = value;
                if (m_parent != null)
                {
                    m_parent.Refresh();
                }
            }
        }

        /// <summary>
        /// Only code in this assembly can set this. A null parent turns every setter into a plain
        /// assignment, and setting Parent does not itself trigger a refresh.
        /// </summary>
        public RackControl Parent
        {
            get 
            {
                return m_parent;
            }
            internal set 
            {
                m_parent = value;
            }
        }
    }
}
