using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TaltaBex
{
    #region Data Class
    /// <summary>
    /// A simple wrapper class for retrieved object dashboard data.
    /// </summary>
    public class RoyalObjectDashboardItemRetrieverData
    {
        public List<DisplayRow> DisplayRows { get; set; }
        public object AlternateData { get; set; }

        public RoyalObjectDashboardItemRetrieverData()
        {
            DisplayRows = null;
            AlternateData = null;
        }

        public RoyalObjectDashboardItemRetrieverData(List<DisplayRow> displayRows)
        {
            DisplayRows = displayRows;
        }

        public RoyalObjectDashboardItemRetrieverData(object alternateData)
        {
            AlternateData = alternateData;
        }

        public RoyalObjectDashboardItemRetrieverData(List<DisplayRow> displayRows, object alternateData)
        {
            DisplayRows = displayRows;
            AlternateData = alternateData;
        }
    }
    #endregion Data Class




    #region Args Class
    /// <summary>
    /// Represents events that are fired during load/retrieval of object dashboard rows.
    /// </summary>
    public class RoyalObjectDashboardItemRetrieverEventArgs : EventArgs
    {
        public RoyalObjectDashboardItemRetrieverData Data { get; set; }
        public Exception Error { get; set; }

        public RoyalBase FilterObject { get; set; }

        public RoyalObjectDashboardItemRetrieverEventArgs()
        {
            Data = null;
            Error = null;
        }

        public RoyalObjectDashboardItemRetrieverEventArgs(RoyalObjectDashboardItemRetrieverData data)
        {
            Data = data;
            Error = null;
        }

        public RoyalObjectDashboardItemRetrieverEventArgs(Exception error)
        {
            Data = null;
            Error = error;
        }
    }
    #endregion Args Class




    #region Abstract DashboardXXXRetrieverBase
    /// <summary>
    /// This is the base class for dashboard items. They run on a logically separate thread in the background unless called by <see cref="Retrieve()"/>.
    /// </summary>
    public abstract class RoyalObjectDashboardItemRetrieverBase : IDisposable
    {
        /// <summary>
        /// Replaced on each RetrieveAsync; an earlier worker is detached first so its completion no
        /// longer raises DataRetrieved.
        /// </summary>
        private BackgroundWorker m_bgw;
        public RoyalBase ContextObject { get; private set; }
        public RoyalBase FilterObject { get; set; }
        public bool IsBusy { get; private set; }

        /// <summary>
        /// This event fires when data is available.
        /// </summary>
        public event EventHandler<RoyalObjectDashboardItemRetrieverEventArgs> DataRetrieved = new EventHandler<RoyalObjectDashboardItemRetrieverEventArgs>(delegate { });

        /// <summary>
        /// Protected constructor to prevent instantiation of this base class.
        /// </summary>
        /// <param name="contextObject">The root for the object context.</param>
        protected RoyalObjectDashboardItemRetrieverBase(RoyalBase contextObject)
        {
            ContextObject = contextObject;
        }

        /// <summary>
        /// Run on a background thread.
        /// </summary>
        public void RetrieveAsync()
        {
            // Detaching the old worker only stops its events; its DoWork, if already running,
            // still finishes.
            CleanupBackgroundWorker();
            m_bgw = new BackgroundWorker();
            m_bgw.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            m_bgw.DoWork += BackgroundWorker_DoWork;
            m_bgw.RunWorkerAsync();
        }

        /// <summary>
        /// Run on this same thread
        /// </summary>
        /// <returns></returns>
        public RoyalObjectDashboardItemRetrieverData Retrieve()
        {
            var bgwResult = DoWork();
            var exResult = bgwResult as Exception;
            var castResult = bgwResult as RoyalObjectDashboardItemRetrieverData;
            if (exResult != null)
            {
                // Errors are returned by DoWork rather than thrown, so they are rethrown here for
                // the synchronous caller.
                throw exResult;
            }
            return castResult;
        }

        /// <summary>
        /// This is called on a background thread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // IsBusy is set on the worker thread, so it may still read false right after
            // RetrieveAsync returns.
            IsBusy = true;
            e.Result = DoWork();
        }

        /// <summary>
        /// This is called when the background work has completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors from DoWork arrive in e.Result, not e.Error, because DoWork catches them.
            var rgaArg = WorkCompleted(e.Result);
            if (DataRetrieved != null)
            {
                DataRetrieved(this, rgaArg);
            }
            // Cleared after handlers run, so a handler still sees IsBusy true.
            IsBusy = false;
        }

        protected virtual RoyalObjectDashboardItemRetrieverEventArgs WorkCompleted(object result)
        {
            var data = result as RoyalObjectDashboardItemRetrieverData;
            var ex = result as Exception;
            var args = new RoyalObjectDashboardItemRetrieverEventArgs
            {
                Data = data,
                Error = ex,
                FilterObject = FilterObject
            };
            return args;
        }

        /// <summary>
        /// Do not call this directly.
        /// </summary>
        /// <returns></returns>
        protected virtual object DoWork()
        {
            // Returns either data or an exception, never throws, so both run paths can report
            // errors the same way.
            try
            {
                var displayRows = GetDisplayRows(ContextObject);
                return new RoyalObjectDashboardItemRetrieverData(displayRows);
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        protected virtual List<DisplayRow> GetDisplayRows(RoyalBase contextObject)
        {
            var items = GetRoyalObjectList(contextObject);
            var displayRows = new List<DisplayRow>();
            foreach (var item in items)
            {
                displayRows.Add(item.GetDisplayRow());
            }
            return displayRows;
        }

        protected virtual IEnumerable<RoyalBase> GetRoyalObjectList(RoyalBase contextObject)
        {
            // Base returns nothing; subclasses supply the objects for the dashboard.
            return new List<RoyalBase>();
        }

        private void CleanupBackgroundWorker()
        {
            if (m_bgw != null)
            {
                var bgw = m_bgw;
                bgw.RunWorkerCompleted -= BackgroundWorker_RunWorkerCompleted;
                bgw.DoWork -= BackgroundWorker_DoWork;
                bgw.Dispose();
                // Only clears the local copy; m_bgw still refers to the disposed worker.
                bgw = null;
            }
        }

        public void Dispose()
        {
            CleanupBackgroundWorker();
            // A running worker is detached and disposed, and the context is cleared.
            ContextObject = null;
        }
    }
    #endregion Abstract DashboardXXXRetrieverBase
}
