/*
 * Runs a full mobile synchronization on a background thread: it first pushes pending local changes
 * through SOAP service clients, then deletes and recreates the SQL Server Compact database file
 * and fills it with rooms, the tag catalog, the product catalog and work orders, each fetched as a
 * stream and inserted inside its own transaction. Start stores the inputs in fields and launches
 * the worker, and the worker reads only those fields. The worker reports progress and issues by
 * dispatching events through MainDispatcher. When a step throws, the worker posts an Error
 * progress and blocks on a shared AutoResetEvent until Continue retries the step or Abort stops
 * the run. The thread reference is cleared by a dispatched event, so Running and a new Start
 * depend on that event being processed, not only on the thread ending.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Threading;

using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.WebService;

namespace DALDARA.Mobile.SQLCompact
{
    // ------------------------------------------------------------------------
    public class WebServiceSynchronizer
    {
        // --------------------------------------------------------------------
        public WebServiceSynchronizer() :
            this(SQLCompactFiles.DatabaseFile)
        {
        }

        // --------------------------------------------------------------------
        public WebServiceSynchronizer(string databaseName)
        {
            // The abort flag is shared with the DatabaseBuilder created in Synchronize, so one
            // Abort call is seen both by this class's retry loops and by the builder.
            m_abortFlag = new AbortFlag();
            m_databaseName = databaseName;
            // The event starts unsignalled, so the first failed step blocks until Continue or
            // Abort is called.
            m_waitHandle = new AutoResetEvent(false);
        }

        // --------------------------------------------------------------------
        public bool Running
        {
            // Stays true after the worker has returned, until the dispatched ExitThreadEvent sets
            // the reference back to null.
            get { return m_synchronizeThread != null; }
        }

        /// <summary>
        /// Created lazily on first access; PostProgress hands m_onProgressEvent to each
        /// SyncProgressEvent as it is at that moment.
        /// </summary>
        public Signal<SyncProgressInfo> OnProgressEvent
        {
            get
            {
                if (m_onProgressEvent == null)
                {
                    m_onProgressEvent = new Signal<SyncProgressInfo>();
                }

                return m_onProgressEvent;
            }
        }

        /// <summary>
        /// Created lazily in the same way as OnProgressEvent and passed to every SyncIssueEvent
        /// built in PostIssue.
        /// </summary>
        public Signal<SyncIssueInfo> OnIssueEvent
        {
            get
            {
                if (m_onIssueEvent == null)
                {
                    m_onIssueEvent = new Signal<SyncIssueInfo>();
                }

                return m_onIssueEvent;
            }
        }

        // --------------------------------------------------------------------
        public void Continue()
        {
            // Releases one WaitOne in a retry loop, so the step that just failed is tried again
            // from its start.
            m_waitHandle.Set();
        }

        // --------------------------------------------------------------------
        public void Abort()
        {
            // The flag is set before the event so that the woken retry loop sees Abort on its next
            // pass and Synchronize returns false.
            m_abortFlag.Abort = true;
            m_waitHandle.Set();
        }

        // --------------------------------------------------------------------
        public void Start(LogOnIdentity logOnIdentity, LogOnResult logOnResult, SyncSelection syncSelections, WorkOrderFilter workOrderFilter)
        {
            // A second Start while a run is active, or before its ExitThreadEvent has run, is
            // silently ignored.
            if (m_synchronizeThread == null)
            {
                m_logOnIdentity = new LogOnIdentity(logOnIdentity);
                m_logOnResult = new LogOnResult(logOnResult);
                m_syncSelection = new SyncSelection(syncSelections);
                m_workOrderFilter = new WorkOrderFilter(workOrderFilter);
                // Clears an Abort left over from an earlier run; otherwise the new run would stop
                // at its first check.
                m_abortFlag.Abort = false;

                // Discards a Continue or Abort signal left from a previous run, so that a later
                // failure waits for a fresh decision.
                m_waitHandle.Reset();

                m_synchronizeThread = new Thread(new ThreadStart(SynchronizeThread));
                // As a background thread it does not keep the process alive on its own.
                m_synchronizeThread.IsBackground = true;
                m_synchronizeThread.Priority = ThreadPriority.BelowNormal;
                m_synchronizeThread.Start();
            }
        }

        // --------------------------------------------------------------------
        private void SynchronizeThread()
        {
            TraceEx.WriteLine("Starting synchronization thread", false);

            try
            {
                // False means an abort was seen; an exception skips both branches and lands in the
                // catch block.
                bool synchronizeResult = Synchronize();

                if (synchronizeResult == false)
                {
                    // Reported as 0 of 1 so the receiver gets a complete progress record with the
                    // Aborted type.
                    PostProgress(
                        SyncProgressType.Aborted,
                        0,
                        1);
                }
                else if (synchronizeResult == true)
                {
                    PostProgress(
                        SyncProgressType.Success,
                        1,
                        1);
                }
            }
            catch (System.Exception ex)
            {
                TraceEx.WriteException(ex, "Terminating synchronizer thread due to an unhandled exception");

                PostProgress(
                    SyncProgressType.Failed,
                    0,
                    1);
            }
            finally
            {
                // The reference is cleared through the dispatcher instead of directly here, so the
                // assignment happens wherever MainDispatcher runs ExitThreadEvent.DoAccomplish.
                MainDispatcher.Dispatch(
                    new ExitThreadEvent(() =>
                    {
                        m_synchronizeThread = null;
                    }));

                TraceEx.WriteLine("Exitting synchronizer thread", false);
            }
        }

        // --------------------------------------------------------------------
        private bool Synchronize()
        {
            int currentStep = 0;
            // Must count exactly the Step posts below. Example: send changes, 2 rooms, capacity
            // enabled, product catalog and work orders gives 1 + 1 + 2 + 1 + 1 + 1 = 7, and the
            // posts are send 1, rooms 2 and 3, tag catalog 4, product catalog 5, work orders 6,
            // and finalizing 7 of 7.
            int syncSteps = CalculateSynchronizationSteps(m_syncSelection, m_logOnResult);

            using (WorkOrderService workOrderService = new WorkOrderService())
            using (WorkOrderTaskService workOrderTaskService = new WorkOrderTaskService())
            using (CoreEditorService coreEditorService = new CoreEditorService())
            {
                // All three clients are set up with the same log-on identity before
                // LocalChangeSynchronizer uses them.
                WebTools.ConfigureWebClient(workOrderService, m_logOnIdentity);
                WebTools.ConfigureWebClient(workOrderTaskService, m_logOnIdentity);
                WebTools.ConfigureWebClient(coreEditorService, m_logOnIdentity);

                LocalChangeSynchronizer localChangeSynchronizer = new LocalChangeSynchronizer(
                    workOrderService, workOrderTaskService, coreEditorService, new SendIssueCallback(PostIssue));

                // The send phase runs before the database file is deleted below, and an abort
                // inside it returns before the deletion happens.
                if (m_syncSelection.SendChanges == true)
                {
                    if (m_abortFlag.Abort == false)
                    {
                        // This step is posted and counted even when the role check below skips the
                        // sending, which matches CalculateSynchronizationSteps.
                        PostProgress(
                            SyncProgressType.Step,
                            ++currentStep,
                            syncSteps,
                            SyncStepType.SendChanges);
                    }

                    if (m_logOnResult.UserRole == UserRole.ReadWrite)
                    {
                        int currentSubStep = 0;
                        // Captured once before the loop, because Count falls as each change is
                        // sent; the sub-progress runs from 1 up to this total.
                        int maxSubSteps = localChangeSynchronizer.Count;

                        while (localChangeSynchronizer.Count > 0)
                        {
                            bool syncNextStepResult = false;

                            while (syncNextStepResult == false)
                            {
                                try
                                {
                                    // Checked on every attempt, including the one that follows a
                                    // wake-up from WaitOne after Abort.
                                    if (m_abortFlag.Abort == true)
                                    {
                                        return false;
                                    }

                                    // Count is expected to drop after a successful call; if the
                                    // call throws, the same pending change is tried again after
                                    // Continue.
                                    localChangeSynchronizer.SynchronizeNext();

                                    syncNextStepResult = true;

                                    PostProgress(
                                        SyncProgressType.StepProgress,
                                        ++currentSubStep,
                                        maxSubSteps);
                                }
                                catch (System.Exception ex)
                                {
                                    TraceEx.WriteException(ex);

                                    PostProgress(SyncProgressType.Error, 0, 1);
                                    // Blocks the worker until Continue (retry) or Abort (exit on
                                    // the next pass); the AutoResetEvent then resets itself for
                                    // the next failure.
                                    m_waitHandle.WaitOne();
                                }
                            }
                        }
                    }
                    else
                    {
                        TraceEx.WriteLine("User don’t have required privileges to send local changes");
                    }
                }

                // Runs whether or not changes were sent, but it is skipped when an abort returns
                // early from the loop above.
                localChangeSynchronizer.Clear();
            }

            if (File.Exists(m_databaseName))
            {
                // The local database is always rebuilt from scratch, so nothing from the previous
                // file survives this point.
                File.Delete(m_databaseName);
            }

            // The database is created with the log-on password, so the same password is needed to
            // open it later.
            string connectionString = SQLCompactFiles.ConnectionString(m_databaseName, m_logOnIdentity.Password);

            using (SqlCeEngine engine = new SqlCeEngine(connectionString))
            {
                engine.CreateDatabase();
            }

            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                connection.Open();

                // Tables are prepared on the empty database before any data stream is inserted.
                DatabaseBuilder.PrepareDatabaseTables(connection, m_logOnIdentity, m_logOnResult);

                WebServiceStreams webServiceStreams = new WebServiceStreams(m_logOnIdentity, m_logOnResult);

                // The builder receives the abort flag and reports its own sub-progress through
                // PostSubProgress and its issues through PostIssue.
                using (DatabaseBuilder databaseBuilder = new DatabaseBuilder(
                    connection,
                    new ProgressCallback(PostSubProgress),
                    new ReceiveIssueCallback(PostIssue),
                    m_abortFlag))
                {
                    // Create rooms, work orders, tasks, equipment

                    foreach (Guid roomId in m_syncSelection.ReceiveRooms)
                    {
                        // After an abort the Step post is skipped, and the retry loop below
                        // returns false straight away.
                        if (m_abortFlag.Abort == false)
                        {
                            PostProgress(
                                SyncProgressType.Step,
                                ++currentStep,
                                syncSteps,
                                SyncStepType.ReceiveRoom);
                        }

                        bool roomResult = false;

                        while (roomResult == false)
                        {
                            try
                            {
                                if (m_abortFlag.Abort == true)
                                {
                                    return false;
                                }

                                // Each room is inserted in a transaction of its own, so a failure
                                // rolls back only that room and a retry starts it again from a new
                                // stream.
                                databaseBuilder.BeginTransaction();

                                // The wrapper closes the HTTP stream even when InsertRoomData
                                // throws, before the catch block rolls back.
                                using (HttpReadStreamDisposeWrapper httpReadStream = new HttpReadStreamDisposeWrapper(webServiceStreams.GetRoomWithChildren(roomId)))
                                {
                                    databaseBuilder.InsertRoomData(httpReadStream.Stream);
                                }

                                databaseBuilder.CommitTransaction();

                                roomResult = true;
                            }
                            catch (System.Exception ex)
                            {
                                TraceEx.WriteException(ex);

                                // Rolls back before waiting, so that the retry after Continue does
                                // not find rows left from the failed attempt.
                                databaseBuilder.RollbackTransaction();

                                PostProgress(SyncProgressType.Error, 0, 1);
                                m_waitHandle.WaitOne();
                            }
                        }
                    }

                    // Create tag catalog (if required)

                    if (m_logOnResult.CapacityFeatureEnabled == true &&
                        m_syncSelection.ReceiveRooms.Count > 0)
                    {
                        if (m_abortFlag.Abort == false)
                        {
                            PostProgress(
                                SyncProgressType.Step,
                                ++currentStep,
                                syncSteps,
                                SyncStepType.ReceiveTagCatalog);
                        }

                        bool tagCatalogResult = false;

                        while (tagCatalogResult == false)
                        {
                            try
                            {
                                if (m_abortFlag.Abort == true)
                                {
                                    return false;
                                }

                                databaseBuilder.BeginTransaction();

                                using (HttpReadStreamDisposeWrapper httpReadStream = new HttpReadStreamDisposeWrapper(webServiceStreams.GetAllCatalogKeywordsWithChildren()))
                                {
                                    databaseBuilder.InsertTagCatalogData(httpReadStream.Stream);
                                }

                                databaseBuilder.CommitTransaction();

                                tagCatalogResult = true;
                            }
                            catch (System.Exception ex)
                            {
                                TraceEx.WriteException(ex);

                                databaseBuilder.RollbackTransaction();

                                PostProgress(SyncProgressType.Error, 0, 1);
                                m_waitHandle.WaitOne();
                            }
                        }
                    }

                    // Create product catalog (if required)

                    if (m_syncSelection.ReceiveProductCatalog)
                    {
                        if (m_abortFlag.Abort == false)
                        {
                            PostProgress(
                                SyncProgressType.Step,
                                ++currentStep,
                                syncSteps,
                                SyncStepType.ReceiveProductCatalog);
                        }

                        bool productCatalogResult = false;

                        while (productCatalogResult == false)
                        {
                            try
                            {
                                if (m_abortFlag.Abort == true)
                                {
                                    return false;
                                }

                                databaseBuilder.BeginTransaction();

                                using (HttpReadStreamDisposeWrapper httpReadStream = new HttpReadStreamDisposeWrapper(webServiceStreams.GetAllCatalogEntitiesWithChildren()))
                                {
                                    databaseBuilder.InsertProductCatalogData(httpReadStream.Stream);
                                }

                                databaseBuilder.CommitTransaction();

                                productCatalogResult = true;
                            }
                            catch (System.Exception ex)
                            {
                                TraceEx.WriteException(ex);

                                databaseBuilder.RollbackTransaction();

                                PostProgress(SyncProgressType.Error, 0, 1);
                                m_waitHandle.WaitOne();
                            }
                        }
                    }

                    // Create workorder records

                    if (m_logOnResult.ChangeFeatureEnabled &&
                        m_syncSelection.ReceiveWorkOrders)
                    {
                        if (m_abortFlag.Abort == false)
                        {
                            PostProgress(
                                SyncProgressType.Step,
                                ++currentStep,
                                syncSteps,
                                SyncStepType.ReceiveWorkOrders);
                        }

                        bool workOrderresult = false;

                        while (workOrderresult == false)
                        {
                            try
                            {
                                if (m_abortFlag.Abort == true)
                                {
                                    return false;
                                }

                                databaseBuilder.BeginTransaction();

                                using (HttpReadStreamDisposeWrapper httpReadStream = new HttpReadStreamDisposeWrapper(webServiceStreams.GetFilteredWorkOrdersWithTasks(m_workOrderFilter)))
                                {
                                    databaseBuilder.InsertWorkOrderData(httpReadStream.Stream);
                                }

                                databaseBuilder.CommitTransaction();

                                workOrderresult = true;
                            }
                            catch (System.Exception ex)
                            {
                                TraceEx.WriteException(ex);

                                databaseBuilder.RollbackTransaction();

                                PostProgress(SyncProgressType.Error, 0, 1);
                                m_waitHandle.WaitOne();
                            }
                        }
                    }
                }

                // Catches an abort that reached the builder or arrived after the last phase, so
                // the database is not finalized.
                if (m_abortFlag.Abort == true)
                {
                    return false;
                }

                if (m_abortFlag.Abort == false)
                {
                    // Posted as syncSteps of syncSteps rather than ++currentStep, so finalizing
                    // always reports the last step.
                    PostProgress(
                        SyncProgressType.Step,
                        syncSteps,
                        syncSteps,
                        SyncStepType.Finalizing);
                }

                // Runs outside the builder's using block, after every receive phase has committed.
                DatabaseBuilder.CompleteDatabaseTables(connection, new ProgressCallback(PostSubProgress));
            }

            // Reached only when no abort was seen; SynchronizeThread turns this into a Success
            // post.
            return true;
        }

        // --------------------------------------------------------------------
        private void PostProgress(SyncProgressType progressType, int currentProgress, int maxProgress)
        {
            // Progress posts that carry no step type are sent with SyncStepType.Unknown.
            PostProgress(progressType, currentProgress, maxProgress, SyncStepType.Unknown);
        }

        // --------------------------------------------------------------------
        private void PostProgress(SyncProgressType progressType, int currentProgress, int maxProgress, SyncStepType syncStepType)
        {
            // Clamps overshoot; for example 9 of 7 is reported as 7 of 7, while a value below zero
            // is passed on unchanged.
            if (currentProgress > maxProgress)
            {
                currentProgress = maxProgress;
            }

            // Progress is never raised on the worker thread itself; the receiver gets it through
            // MainDispatcher.
            MainDispatcher.Dispatch(
                new SyncProgressEvent(m_onProgressEvent, new SyncProgressInfo(progressType, currentProgress, maxProgress, syncStepType)));
        }

        // --------------------------------------------------------------------
        private void PostSubProgress(int currentProgress, int maxProgress)
        {
            // Forwards callbacks from DatabaseBuilder as StepProgress, so they appear as progress
            // within the current step.
            PostProgress(
                SyncProgressType.StepProgress,
                currentProgress,
                maxProgress);
        }

        // --------------------------------------------------------------------
        private void PostIssue(SyncIssueType issueType, string[] details)
        {
            // Issues from both LocalChangeSynchronizer and DatabaseBuilder are routed through here
            // to the dispatcher.
            MainDispatcher.Dispatch(
                new SyncIssueEvent(m_onIssueEvent, new SyncIssueInfo(issueType, details)));
        }

        // --------------------------------------------------------------------
        private static int CalculateSynchronizationSteps(SyncSelection syncSelection, LogOnResult logOnResult)
        {
            // 1 Step for to send changes
            // 1 Step for creating work orders
            // 1 Step for each room
            // 1 Step for tag catalog (if required)
            // 1 Step for product catalog
            // 1 Step for finalizing
            int steps = 0;

            // Counted whenever sending is selected, even if the user role later stops the actual
            // send.
            if (syncSelection.SendChanges == true)
            {
                steps++;
            }

            if (logOnResult.ChangeFeatureEnabled &&
                syncSelection.ReceiveWorkOrders == true)
            {
                steps++;
            }

            // Zero rooms adds nothing and also turns off the tag catalog step below.
            steps += syncSelection.ReceiveRooms.Count;

            if (logOnResult.CapacityFeatureEnabled &&
                syncSelection.ReceiveRooms.Count > 0)
            {
                steps++;
            }

            if (syncSelection.ReceiveProductCatalog == true)
            {
                steps++;
            }

            // The finalizing step is always counted, so the result is at least 1 even when nothing
            // is selected.
            steps++;

            return steps;
        }

        // --------------------------------------------------------------------
        private class HttpReadStreamDisposeWrapper : System.IDisposable
        {
            /// <summary>
            /// The stream is owned by this wrapper and is closed only through Dispose.
            /// </summary>
            private System.IO.Stream m_httpReadStream;

            // ----------------------------------------------------------------
            public HttpReadStreamDisposeWrapper(System.IO.Stream httpReadStream)
            {
                m_httpReadStream = httpReadStream;
            }

            // ----------------------------------------------------------------
            ~HttpReadStreamDisposeWrapper()
            {
                // The finalizer passes false, and Dispose(bool) acts only when disposing is true,
                // so a finalized wrapper leaves the stream alone.
                Dispose(false);
            }

            // ----------------------------------------------------------------
            public System.IO.Stream Stream
            {
                get { return m_httpReadStream; }
            }

            // ----------------------------------------------------------------
            public void Dispose()
            {
                Dispose(true);
                // Nothing is left for the finalizer once Dispose has run.
                System.GC.SuppressFinalize(this);
            }

            // ----------------------------------------------------------------
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // Type.GetType returns null when the type cannot be found, and in that case
                    // the stream is closed without the field being set.
                    System.Type httpReadStreamType = System.Type.GetType("System.Net.HttpReadStream, System");

                    if (httpReadStreamType != null)
                    {
                        // Looks up a non-public instance field by name; when the field is missing,
                        // the steps that follow simply close the stream.
                        System.Reflection.FieldInfo doneReadingFieldInfo = httpReadStreamType.GetField("m_doneReading", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                        if (doneReadingFieldInfo != null)
                        {
                            // Marks the wrapped stream as finished reading before Close is called.
                            doneReadingFieldInfo.SetValue(m_httpReadStream, true);
                        }
                    }

                    m_httpReadStream.Close();
                    // Dispose is called after Close, so both run on the wrapped stream.
                    m_httpReadStream.Dispose();
                }
            }
        }

        // --------------------------------------------------------------------
        private delegate void ExitThreadEventHandler();

        // --------------------------------------------------------------------
        private class ExitThreadEvent : IDispatchable
        {
            private ExitThreadEventHandler m_exitThreadHandler;

            // ----------------------------------------------------------------
            public ExitThreadEvent(ExitThreadEventHandler exitThreadHandler)
            {
                m_exitThreadHandler = exitThreadHandler;
            }

            // ----------------------------------------------------------------
            public void DoAccomplish()
            {
                // Runs the lambda passed in SynchronizeThread, which clears m_synchronizeThread.
                m_exitThreadHandler();
            }
        }

        // --------------------------------------------------------------------
        private AbortFlag m_abortFlag;
        /// <summary>
        /// Path of the database file that Synchronize deletes and recreates on each run.
        /// </summary>
        private string m_databaseName;
        private LogOnIdentity m_logOnIdentity;
        private LogOnResult m_logOnResult;
        private SyncSelection m_syncSelection;
        private WorkOrderFilter m_workOrderFilter;
        /// <summary>
        /// Non-null from Start until the dispatched ExitThreadEvent has run; Running and Start both
        /// test it.
        /// </summary>
        private Thread m_synchronizeThread;
        /// <summary>
        /// Shared by Continue, Abort and every retry loop; each Set releases at most one waiting
        /// failure.
        /// </summary>
        private AutoResetEvent m_waitHandle;
        private Signal<SyncProgressInfo> m_onProgressEvent;
        /// <summary>
        /// Stays null until OnIssueEvent is first read.
        /// </summary>
        private Signal<SyncIssueInfo> m_onIssueEvent;
    }
    // ------------------------------------------------------------------------
}
