using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using WelleLia.CubeBrowser.Data.Configuration;
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Controls.TabElements
{
    /// <summary>
    /// Singleton that owns the ordered tab sessions and raises an event after each insert, remove
    /// or move, so listeners can mirror the order.
    /// </summary>
    internal class SessionManager
    {
        #region Member variables

        private List<Session> sessions;
        private static SessionManager instance;

        #endregion Member variables

        #region Events
        internal event SessionInsertedHandler SessionInserted;
        internal event SessionRemovedHandler SessionRemoved;
        internal event SessionMovedHandler SessionMoved;
        #endregion Events

        #region Properties

        /// <summary>
        /// Returns the live list, not a copy. Changes made through it raise no events.
        /// </summary>
        internal List<Session> Sessions
        {
            get { return sessions; }
        }
        #endregion Properties

        #region Constructor(s)
        /// <summary>
        /// Constructor. 
        /// </summary>
        private SessionManager()
        {
            sessions = new List<Session>();
        }
        #endregion Constructor(s)

        #region Instance
        /// <summary>
        /// This class acts as a singleton. The public access to this singleton is through the 
        /// Instance property.
        /// This method should not be used directly. Instead, the Instance property should be used.
        /// </summary>
        internal static SessionManager Instance
        {
            get
            {
                // Created on first access. Every later call returns the same object.
                if (instance == null)
                {
                    instance = new SessionManager();
                }

                return instance;
            }
        }
        #endregion Instance

        #region Fire events

        /// <summary>
        /// Fires the SessionInserted event.
        /// </summary>
        /// <param name="session">The session that has been inserted.</param>
        /// <param name="index">The index of the inserted session in this.sessions.</param>
        private void FireSessionInserted(Session session, int index)
        {
            // The session is already in the list when this runs, so a valid index is always below
            // Count.
            if (session == null || sessions == null || index < 0 || index >= sessions.Count)
            {
                return;
            }

            if (SessionInserted != null)
            {
                // Plain inserts carry no settings, so listeners receive null for chart, map and
                // general options.
                SessionInserted(session, index, null, null, null);
            }
        }

        /// <summary>
        /// Fires the SessionInserted event.
        /// </summary>
        /// <param name="session">The session that has been inserted.</param>
        /// <param name="index">The index of the inserted session in this.sessions.</param>
        /// <param name="chartConfiguration">The Configuration file for the chart</param>
        /// <param name="mapConfiguration">The Configuration file for the map</param>
        /// <param name="generalOptions">The GeneralOptions file</param>
        private void FireSessionInserted(Session session, int index, ChartConfiguration chartConfiguration, MapConfiguration mapConfiguration, GeneralOptions generalOptions)
        {
            if (session == null || sessions == null || index < 0 || index >= sessions.Count)
            {
                return;
            }

            if (SessionInserted != null)
            {
                SessionInserted(session, index, chartConfiguration, mapConfiguration, generalOptions);
            }
        }

        /// <summary>
        /// Fires the SessionRemoved event.
        /// </summary>
        /// <param name="session">The session that has been removed.</param>
        private void FireSessionRemoved(Session session)
        {
            if (session == null)
            {
                return;
            }

            if (SessionRemoved != null)
            {
                SessionRemoved(session);
            }
        }

        /// <summary>
        /// Fires the SessionMoved event.
        /// </summary>
        /// <param name="session">The session that has been moved.</param>
        /// <param name="newIndex">The index of the session in this.sessions, AFTER the session has been inserted
        /// and moved to its new position.</param>
        private void FireSessionMoved(Session session, int newIndex)
        {
            // Runs after the insert, so newIndex must already point inside the list.
            if (session == null || sessions == null || newIndex < 0 || newIndex >= sessions.Count)
            {
                return;
            }

            if (SessionMoved != null)
            {
                SessionMoved(session, newIndex);
            }
        }
        #endregion Fire events

        #region Other Methods

        #region InsertSession
        /// <summary>
        /// Inserts a new session at the end of the list of sessions.
        /// </summary>
        /// <returns>The newly created session.</returns>
        internal Session InsertSession()
        {
            Session session = new Session();

            this.InsertSession(sessions.Count, session);

            return session;
        }

        /// <summary>
        /// Inserts a new session at the specified position in this.sessions.
        /// </summary>
        /// <param name="index">The position where the new session should be inserted.</param>
        /// <returns>The newly created session.</returns>
        internal Session InsertSession(int index)
        {
            Session session = new Session();

            this.InsertSession(index, session);

            return session;
        }

        internal void InsertSession(Session session)
        {
            this.InsertSession(sessions.Count, session);
        }

        /// <summary>
        /// A negative index drops the insert with no event. An index past the end is clamped, so
        /// with 3 sessions an index of 7 inserts at 3. There is no duplicate check, so a session
        /// already in the list is added a second time.
        /// </summary>
        internal void InsertSession(int index, Session session)
        {
            if (sessions == null || session == null || index < 0)
            {
                return;
            }

            if (index > sessions.Count)
            {
                index = sessions.Count;
            }

            sessions.Insert(index, session);

            this.FireSessionInserted(session, index);
        }

        /// <summary>
        /// Always appends at the end, then hands the given settings to listeners.
        /// </summary>
        internal void InsertSession(Session session, ChartConfiguration chartConfiguration, MapConfiguration mapConfiguration, GeneralOptions generalOptions = null)
        {
            int index = sessions.Count;

            if (sessions == null || session == null || index < 0)
            {
                return;
            }

            if (index > sessions.Count)
            {
                index = sessions.Count;
            }

            sessions.Insert(index, session);

            this.FireSessionInserted(session, index, chartConfiguration, mapConfiguration, generalOptions);
        }
        #endregion InsertSession

        #region RemoveSession
        /// <summary>
        /// Removes a session (if it is there) from this.sessions. Also "Close" this session.
        /// Does not remove the last session from this.sessions.
        /// </summary>
        /// <param name="session">The session to be removed.</param>
        internal void RemoveSession(Session session)
        {
            if (sessions == null || session == null)
            {
                return;
            }

            // A session that is not in the list is still closed, and the event is still raised.
            if (sessions.IndexOf(session) != -1)
            {
                // Don't remove the last session.
                if (sessions.Count == 1)
                {
                    return;
                }

                sessions.Remove(session);
            }

            // Closed before the event fires, so listeners see a session that is already closed.
            session.Close();

            this.FireSessionRemoved(session);
        }
        #endregion RemoveSession

        #region MoveSession
        /// <summary>
        /// Moves a session to a new index in this.sessions. If the session is not contained
        /// in this.sessions, it is inserted at that index.
        /// </summary>
        /// <param name="session">The session to be moved.</param>
        /// <param name="newIndex">The index of the session after it has been moved.</param>
        internal void MoveSession(Session session, int newIndex)
        {
            // The range check uses Count before removal. A contained session can therefore reach
            // the last slot, but a session not in the list cannot be appended this way.
            if (session == null || sessions == null || newIndex < 0 || newIndex >= sessions.Count)
            {
                return;
            }

            // newIndex counts positions after removal. For [A,B,C], moving A to 2 gives [B,C] and
            // then [B,C,A].
            int oldIndex = Sessions.IndexOf(session);
            if (oldIndex != -1)
            {
                Sessions.RemoveAt(oldIndex);
            }

            Sessions.Insert(newIndex, session);

            this.FireSessionMoved(session, newIndex);
        }

        #endregion MoveSession

        #endregion Other Methods
    }
}
