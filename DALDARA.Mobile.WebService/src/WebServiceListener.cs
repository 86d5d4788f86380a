/*
 * Keeps a background thread that registers this client with the server's event service, long-polls
 * it for change notifications and turns each one into an application event sent through
 * MainDispatcher. The constructor sets up two SOAP proxies with the same log-on identity and
 * starts the thread at once, so callers only create the object and later dispose it. The volatile
 * m_running flag is the shared state between the two threads. The caller clears it and aborts the
 * proxies, and the thread leaves its loop and unregisters in its finally block. Four flags chosen
 * at construction decide both what is registered with the server and which incoming notifications
 * are dispatched rather than traced as unknown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Web.Services.Protocols;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.WebService
{
	/// <summary>
	/// Class for listening to events on the mobile web service
	/// </summary>
	public class WebServiceListener : IDisposable
	{
		/// <summary>
		/// Pause in milliseconds before the listener thread first contacts the server, so
		/// registration never runs in the same moment as construction.
		/// </summary>
		private const int THREAD_RUN_DELAY = 2000;
		/// <summary>
		/// Used in two ways: it is passed to getOrWaitforNewEvents as the server-side wait value,
		/// and it is the Thread.Sleep pause in milliseconds between retries after any failure, so a
		/// lost connection is retried about every 6000 ms plus the time the failed call took.
		/// </summary>
		private const int WEBSERVICE_WAIT_TIMEOUT = 6000;

		/// <summary>
		/// Written by the thread that calls Dispose and read by the listener thread in both of its
		/// retry loops, hence volatile; once it is false, no further retry loop iteration starts.
		/// </summary>
		private volatile bool m_running;
		/// <summary>
		/// These four flags are set only in the constructor and never change, so the registration
		/// array and the dispatch filters below always agree for the life of the listener.
		/// </summary>
		private bool m_alarmEvents;
		private bool m_coreEvents;
		private bool m_changeEvents;
		private bool m_capacityEvents;

		/// <summary>
		/// Only the Get methods go through this instance; the matching Is checks are static calls
		/// on WebServiceDecoder.
		/// </summary>
		WebServiceDecoder m_webServiceDecoder;
		/// <summary>
		/// Used only to fetch the full active alarm list after each registration; StopListening
		/// aborts it so that a blocking fetch returns at shutdown.
		/// </summary>
		AlarmHandheldService m_alarmHandheldService;
		/// <summary>
		/// Carries registration, long polling and unregistration, so it has to stay alive until the
		/// listener thread's finally block has run.
		/// </summary>
		EventWebService m_eventWebService;
		/// <summary>
		/// Set by StartListening and cleared after the join in StopListening; a non-null value
		/// means a thread may still be running.
		/// </summary>
		Thread m_listenerThread;

		/// <summary>
		/// Constructor, automatically start the listener.
		/// </summary>
		/// <param name="logOnIdentity">The login credential</param>
		/// <param name="alarmEvents">Listen for alarm events.</param>
		/// <param name="coreEvents">Listen for core events.</param>
		/// <param name="changeEvents">Listen for change events.</param>
		/// <param name="capacityEvents">Listen for capacity events.</param>
		public WebServiceListener( LogOnIdentity logOnIdentity, bool alarmEvents, bool coreEvents, bool changeEvents, bool capacityEvents )
		{
			// Checked before any proxy is created, so a null identity leaves nothing to dispose.
			if ( logOnIdentity == null )
			{
				throw new ArgumentNullException( "logOnIdentity" );
			}

			// The flags must be assigned before StartListening, because the new thread reads them
			// straight away to build its registration array.
			m_alarmEvents = alarmEvents;
			m_coreEvents = coreEvents;
			m_changeEvents = changeEvents;
			m_capacityEvents = capacityEvents;

			m_webServiceDecoder = new WebServiceDecoder();

			m_alarmHandheldService = new AlarmHandheldService();
			// Both proxies are configured from the same identity, so alarm fetches and event calls
			// run under one login.
			WebTools.ConfigureWebClient( m_alarmHandheldService, logOnIdentity );

			m_eventWebService = new EventWebService();
			WebTools.ConfigureWebClient( m_eventWebService, logOnIdentity );

			// Starting here means the object is live when the constructor returns, and Dispose is
			// the only way to stop it.
			StartListening();
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~WebServiceListener()
		{
			// Passes false, so the finalizer touches neither the thread nor the proxies, which may
			// already have been finalized.
			Dispose( false );
		}

		/// <summary>
		/// Dispose the listener
		/// </summary>
		public void Dispose()
		{
			Dispose( true );
			// After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Must run before the proxies are disposed: StopListening aborts through them and
				// then waits for the thread, whose finally block still calls m_eventWebService to
				// unregister.
				StopListening();

				if ( m_eventWebService != null )
				{
					// Each field is set to null after disposal, so a second Dispose call skips it.
					m_eventWebService.Dispose();
					m_eventWebService = null;
				}

				if ( m_alarmHandheldService != null )
				{
					m_alarmHandheldService.Dispose();
					m_alarmHandheldService = null;
				}
			}
		}

		/// <summary>
		/// Start background thread
		/// </summary>
		private void StartListening()
		{
			// Guards against starting a second thread; m_running is set before Start so the
			// thread's first loop check already sees true.
			if ( !m_running )
			{
				m_running = true;

				m_listenerThread = new Thread( new ThreadStart( ListenerThread ) );
				// A background thread does not keep the process alive, so the application can exit
				// even if Dispose is never called.
				m_listenerThread.IsBackground = true;
				m_listenerThread.Priority = ThreadPriority.BelowNormal;
				m_listenerThread.Start();
			}
		}

		/// <summary>
		/// Tell background thread to shut down
		/// </summary>
		private void StopListening()
		{
			// Makes a second call, from Dispose or elsewhere, a no-op once the flag is already
			// false.
			if ( m_running )
			{
				// The flag is cleared before the aborts so that when the aborted call throws, the
				// listener's loop condition is already false and it exits instead of retrying.
				m_running = false;

				// abort any blocking web service calls
				if ( m_eventWebService != null )
				{
					// Aborting the in-flight request makes the blocked call in the listener thread
					// throw a WebException with status RequestCanceled, which the main loop treats
					// as an orderly close.
					m_eventWebService.Abort();
				}

				// abort any blocking web service calls
				if ( m_alarmHandheldService != null )
				{
					m_alarmHandheldService.Abort();
				}

				// simply waiting for the thread to join is not a good idea because the thread
				// spends a lot of time blocked (for approx 300 seconds per connection attempt)
				// so it could be ages before the thread realises that it has to shut down
				// so new band aid means that front end waits until thread has finished
				if ( m_listenerThread != null )
				{
					// Blocks the disposing caller until the listener has run its finally block,
					// including the unregister calls; a Thread.Sleep in progress is not cut short
					// by the aborts, so this can take up to one full retry pause.
					m_listenerThread.Join();
					m_listenerThread = null;
				}
			}
		}

		/// <summary>
		/// The worker thread
		/// </summary>
		private void ListenerThread()
		{
			TraceEx.WriteLine( "Starting web service listener thread", false );

			// Starts true so the first failure is logged; it becomes false only after a
			// WebException in the main loop and returns to true after the next successful poll.
			bool previousConnectionStatus = true;
			// Null means "not registered"; it is null at start and is set back to null after a
			// SoapException, which forces a fresh registration on the next pass.
			string webClientId = null;
			// Starts true so the first pass after registration loads the full alarm list before
			// any incremental alarm events are processed.
			bool domainChanged = true;
			ModelChangeEventRegistrationVO[] eventRegistrationArray = null;

			try
			{
				// An abort during this sleep has no effect; the thread notices the cleared flag
				// only when it reaches the loop condition.
				Thread.Sleep( THREAD_RUN_DELAY );

				// Built once and reused for the initial registration, every re-registration and
				// the final unregistration, so all three always name the same set of
				// subscriptions.
				eventRegistrationArray = BuildEventRegistrationArray( m_alarmEvents, m_coreEvents, m_changeEvents, m_capacityEvents );

				while ( m_running )
				{
					try
					{
						// Registration happens on the first pass and after any SoapException; a
						// WebException keeps the current id, so a plain network drop only repeats
						// the poll.
						if ( webClientId == null )
						{
							// Blocks, retrying internally, until both registration steps succeed
							// or m_running is cleared.
							webClientId = PerformServerRegistration( eventRegistrationArray );

							// Example: a poll fails with a WebException (flag false), the next
							// poll gets a SoapException (id cleared, flag still false), and
							// re-registration succeeds, so a ClearDataEvent goes out before the
							// data is loaded again.
							if ( previousConnectionStatus == false )
							{
								// notify the system that the NMS was offline from the failed connection
								MainDispatcher.Dispatch( new ClearDataEvent() );
							}

							// Every new registration marks the data as stale, so the alarm list is
							// reloaded for the new session.
							domainChanged = true;
						}

						if ( domainChanged )
						{
							// If getAllActiveAlarms throws, domainChanged stays true, the
							// exception handlers below run, and the full reload is tried again on
							// the next pass.
							if ( m_alarmEvents )
							{
								// get all alarms from the web service
								DispatchAlarmCollectionEvent( m_alarmHandheldService.getAllActiveAlarms() );
							}

							domainChanged = false;
						}

						// Blocks until the server has events or its wait ends; a null result is
						// handled below and simply leads to the next poll.
						WebEvent[] webEvents = m_eventWebService.getOrWaitforNewEvents( webClientId, WEBSERVICE_WAIT_TIMEOUT );

						if ( previousConnectionStatus == false )
						{
							// display event if this is a new connection
							TraceEx.WriteLine( "connection re-established" );
						}

						// Marks the connection good only after a successful poll, so the
						// "re-established" message appears once after a run of failures.
						previousConnectionStatus = true;

						if ( webEvents != null )
						{
							// Events are dispatched one by one, in array order, on this listener
							// thread.
							foreach ( WebEvent webEvent in webEvents )
							{
								// Each notification is matched by the runtime type of its payload;
								// anything outside these five types is traced and skipped, and
								// processing goes on with the next event.
								if ( webEvent.@event is CreateEvent )
								{
									DispatchCreateEvent( (CreateEvent)webEvent.@event );
								}
								else if ( webEvent.@event is AddEvent )
								{
									DispatchAddEvent( (AddEvent)webEvent.@event );
								}
								else if ( webEvent.@event is UpdateEvent )
								{
									DispatchUpdateEvent( (UpdateEvent)webEvent.@event );
								}
								else if ( webEvent.@event is RemoveEvent )
								{
									DispatchRemoveEvent( (RemoveEvent)webEvent.@event );
								}
								else if ( webEvent.@event is DeleteEvent )
								{
									DispatchDeleteEvent( (DeleteEvent)webEvent.@event );
								}
								else
								{
									TraceEx.WriteLine( "Unknown object type recieved in web service listener" );
								}
							}
						}
					}
					catch ( WebException webEx )
					{
						// Raised when StopListening has aborted the proxy; continue goes straight
						// back to the loop condition, which is already false, so the thread
						// reaches its finally block without the retry pause.
						if ( webEx.Status == WebExceptionStatus.RequestCanceled )
						{
							// do not wait, because this is an orderly close
							continue;
						}

						// display event the first time the connection fails
						TraceEx.WriteExceptionIf( previousConnectionStatus, webEx, "connection lost" );

						// The client id is kept, so once the network returns the next pass polls
						// again with the same registration.
						previousConnectionStatus = false;

						// linux is failing to make a web connection if we don't wait, otherwise we get a System.Net.WebException: Unable to connect to the remote server
						// thread should not terminate
						Thread.Sleep( WEBSERVICE_WAIT_TIMEOUT );
					}
					catch ( SoapException soapEx )
					{
						// display event
						TraceEx.WriteException( soapEx );

						// discard the client id and try to re-register
						webClientId = null;

						Thread.Sleep( WEBSERVICE_WAIT_TIMEOUT );
					}
					catch ( Exception ex )
					{
						// Any other failure, such as one thrown by a conversion or a dispatch,
						// keeps the id and is retried after the pause, so one bad event does not
						// end the thread.
						TraceEx.WriteException( ex );

						Thread.Sleep( WEBSERVICE_WAIT_TIMEOUT );
					}

				}
			}
			catch ( Exception ex )
			{
				// Reached only for exceptions outside the inner try, such as from building the
				// registration array or the first sleep; the thread then ends and is not
				// restarted.
				TraceEx.WriteException( ex, "The event listener thread is terminating due to an unhandled exception" );
			}
			finally
			{
				try
				{
					// Subscriptions are removed before the client itself is unregistered, the
					// reverse of the registration order.
					if ( webClientId != null && eventRegistrationArray != null )
					{
						m_eventWebService.unregisterModelChanges1( webClientId, eventRegistrationArray );
					}

					if ( webClientId != null )
					{
						m_eventWebService.unregisterClient( webClientId );
					}
				}
				catch ( Exception ex )
				{
					// A failure here, for example because the proxy was aborted or the server is
					// unreachable, is logged and the thread still exits normally.
					TraceEx.WriteException( ex, "Failed to unregister client when exiting listener thread" );
				}

				TraceEx.WriteLine( "Exiting listener thread", false );
			}
		}

		/// <summary>
		/// Registers in two phases that each retry every 6000 ms until they succeed or m_running is
		/// cleared: first registerClient obtains an id, then registerModelChanges1 subscribes that
		/// id to the given events. A WebException is logged only on its first occurrence in a run,
		/// other exceptions every time. If stopping ends the first loop, the result is null.
		/// </summary>
		private string PerformServerRegistration( ModelChangeEventRegistrationVO[] eventRegistrationArray )
		{
			string webClientId = null;
			// A local flag separate from the caller's, shared by both phases so that a failure in
			// phase one followed by success in phase two logs "Connection re-established" once.
			// Example: two WebExceptions from registerClient log "connection lost" once, then
			// success logs the re-established line.
			bool previousConnectionStatus = true;
			bool connectionEstablished = false;

			while ( m_running && !connectionEstablished )
			{
				try
				{
					webClientId = m_eventWebService.registerClient();

					TraceEx.WriteLineIf( previousConnectionStatus == false, "Connection re-established" );

					// successful, exit the loop
					connectionEstablished = true;
					previousConnectionStatus = true;
				}
				catch ( WebException webEx )
				{
					TraceEx.WriteExceptionIf( previousConnectionStatus, webEx, "connection lost" );

					previousConnectionStatus = false;

					// wait before next try
					Thread.Sleep( WEBSERVICE_WAIT_TIMEOUT );
				}
				catch ( Exception ex )
				{
					TraceEx.WriteException( ex );

					// wait before next try
					Thread.Sleep( WEBSERVICE_WAIT_TIMEOUT );
				}
			}

			// Runs only after an id exists; the id is held across retries, so a failed
			// subscription does not create a second client registration.
			bool eventsConnectionEstablished = false;
			while ( m_running && !eventsConnectionEstablished )
			{
				try
				{
					m_eventWebService.registerModelChanges1( webClientId, eventRegistrationArray );

					TraceEx.WriteLineIf( previousConnectionStatus == false, "Connection re-established" );

					// successful, exit the loop
					eventsConnectionEstablished = true;
					previousConnectionStatus = true;
				}
				catch ( WebException webEx )
				{
					TraceEx.WriteExceptionIf( previousConnectionStatus, webEx, "connection lost" );

					previousConnectionStatus = false;

					// wait before next try
					Thread.Sleep( WEBSERVICE_WAIT_TIMEOUT );
				}
				catch ( Exception ex )
				{
					TraceEx.WriteException( ex );

					// wait before next try
					Thread.Sleep( WEBSERVICE_WAIT_TIMEOUT );
				}
			}

			// Returned to ListenerThread, which stores it and uses it for polling and for
			// unregistering on exit.
			return webClientId;
		}

		/// <summary>
		/// Converts each proxy alarm into a model Alarm and sends the whole set as one
		/// AlarmCollectionEvent. A null array dispatches nothing, while an empty array dispatches
		/// an event with an empty list.
		/// </summary>
		private void DispatchAlarmCollectionEvent( AlarmVO[] webAlarms )
		{
			if ( m_alarmEvents && webAlarms != null )
			{
				// Sized to the array length, since every element is converted and none is filtered
				// out.
				List<Alarm> newAlarms = new List<Alarm>( webAlarms.Length );
				foreach ( AlarmVO webAlarm in webAlarms )
				{
					newAlarms.Add( ConvertFromWebServiceVO.ConvertAlarm( webAlarm ) );
				}

				// dispatch event
				MainDispatcher.Dispatch( new AlarmCollectionEvent( newAlarms ) );
			}
		}

		/// <summary>
		/// Handles single-object creation. A string-encoded payload is tested as a room and then as
		/// a tag; alarm and work order payloads are converted directly. A payload whose category
		/// flag is off falls through to the final trace, so disabled categories are never
		/// dispatched.
		/// </summary>
		private void DispatchCreateEvent( CreateEvent createEvent )
		{
			if ( createEvent.valueObject is StringEncodingVO )
			{
				string stringEncoding = ( (StringEncodingVO)createEvent.valueObject ).stringEncoding;

				// The static Is check picks the kind of object, and the decoder instance then
				// builds the model object from the same string.
				if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding );

					MainDispatcher.Dispatch( new RoomCreatedEvent( room ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsTag( stringEncoding ) )
				{
					TagItem tagItem = m_webServiceDecoder.GetTag( stringEncoding );

					MainDispatcher.Dispatch( new TagItemCreatedEvent( tagItem ) );
				}
				else
				{
					TraceEx.WriteLine( "Unknown string encoding recieved in web service listener" );
				}
			}
			else if ( m_alarmEvents && createEvent.valueObject is AlarmVO )
			{
				// Alarms are converted with ConvertFromWebServiceVO before dispatch, so listeners
				// only ever see model types.
				Alarm newAlarm = ConvertFromWebServiceVO.ConvertAlarm( (AlarmVO)createEvent.valueObject );
				MainDispatcher.Dispatch( new AlarmCreatedEvent( newAlarm ) );
			}
			else if ( m_changeEvents && createEvent.valueObject is WorkOrder )
			{
				// Both the model namespace and this web service namespace declare WorkOrder, so
				// each side is spelled out in full; the unqualified WorkOrder in the type test
				// resolves to this namespace's proxy type.
				DALDARA.Mobile.Model.WorkOrder workOrder = ConvertFromWebServiceVO.ConvertWorkOrder( (DALDARA.Mobile.WebService.WorkOrder)createEvent.valueObject );
				MainDispatcher.Dispatch( new WorkOrderCreatedEvent( workOrder ) );
			}
			else
			{
				TraceEx.WriteLine( "Unknown object type recieved in web service user listener" );
			}
		}

		/// <summary>
		/// Handles an object being added to, assigned to, attached to or connected to another, with
		/// the parent in valueObject and the child in secondaryValueObject. The branches are tried
		/// in order and the first match wins, so a pair that could satisfy two tests is always
		/// handled by the earlier one. Only work order and task pairs are accepted when the
		/// payloads are not string encodings.
		/// </summary>
		private void DispatchAddEvent( AddEvent addEvent )
		{
			// StringEncodingVO, StringEncodingVO
			if ( addEvent.valueObject is StringEncodingVO && addEvent.secondaryValueObject is StringEncodingVO )
			{
				string stringEncoding1 = ( (StringEncodingVO)addEvent.valueObject ).stringEncoding;
				string stringEncoding2 = ( (StringEncodingVO)addEvent.secondaryValueObject ).stringEncoding;

				// Used only by the power cable branches; when there is no association data an
				// empty string is used in its place, so the decoder never receives a null
				// reference from a missing object.
				string stringEncoding3 = ( addEvent.associationData is StringEncodingVO ) ? ( (StringEncodingVO)addEvent.associationData ).stringEncoding : "";

				// Each branch checks its category flag first, so a pair whose flag is off skips
				// the decoder calls and ends at the final trace.
				if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding1 ) && WebServiceDecoder.IsFloorEquipment( stringEncoding2 ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding1 );
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding2 );

					MainDispatcher.Dispatch( new FloorEquipmentAddedEvent( room, floor ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding1 ) && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding2 ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding1 );
					// A rack equipment container and plain rack equipment both decode into
					// RackEquipment and produce the same event; they differ only in which Get
					// method reads the string.
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentAddedEvent( room, rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding1 ) && WebServiceDecoder.IsRackEquipment( stringEncoding2 ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding1 );
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentAddedEvent( room, rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding1 ) && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding2 ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding1 );
					RackEquipmentContainerItem containeritem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding2 );

					// Container items added directly to a room produce an item event with the room
					// as parent, not a rack equipment event.
					MainDispatcher.Dispatch( new RackEquipmentContainerItemAddedEvent( room, containeritem ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentAddedEvent( floor, rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsRackEquipment( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentAddedEvent( floor, rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsCustomProperty( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					// The property is decoded with the owner's Identifier, so the owner has to be
					// decoded first.
					CustomProperty property = m_webServiceDecoder.GetCustomProperty( stringEncoding2, floor.Identifier );

					MainDispatcher.Dispatch( new CustomPropertyAddedEvent( floor, property ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding1 ) && WebServiceDecoder.IsCustomProperty( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding1 );
					CustomProperty property = m_webServiceDecoder.GetCustomProperty( stringEncoding2, rackEquipment.Identifier );

					MainDispatcher.Dispatch( new CustomPropertyAddedEvent( rackEquipment, property ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsCustomProperty( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					CustomProperty property = m_webServiceDecoder.GetCustomProperty( stringEncoding2, rackEquipment.Identifier );

					MainDispatcher.Dispatch( new CustomPropertyAddedEvent( rackEquipment, property ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					RackEquipmentContainerItem containerItem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentContainerItemAddedEvent( rackEquipment, containerItem ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding1 ) && WebServiceDecoder.IsCustomProperty( stringEncoding2 ) )
				{
					RackEquipmentContainerItem containerItem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding1 );
					CustomProperty property = m_webServiceDecoder.GetCustomProperty( stringEncoding2, containerItem.Identifier );

					MainDispatcher.Dispatch( new CustomPropertyAddedEvent( containerItem, property ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					RackEquipmentContainerItem containeritem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding1 );
					TagItem tag = m_webServiceDecoder.GetTag( stringEncoding2 );

					// Tag assignments are filtered by the capacity flag even though the owner is
					// core equipment, so with core on and capacity off this pair ends in the
					// trace.
					MainDispatcher.Dispatch( new TagItemAssignedEvent( containeritem, tag ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsDevice( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					Device device = m_webServiceDecoder.GetDevice( stringEncoding2 );

					MainDispatcher.Dispatch( new DeviceAttachedEvent( floor, device ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding1 ) && WebServiceDecoder.IsDevice( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding1 );
					Device device = m_webServiceDecoder.GetDevice( stringEncoding2 );

					MainDispatcher.Dispatch( new DeviceAttachedEvent( rackEquipment, device ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsDevice( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					Device device = m_webServiceDecoder.GetDevice( stringEncoding2 );

					MainDispatcher.Dispatch( new DeviceAttachedEvent( rackEquipment, device ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding1 ) && WebServiceDecoder.IsDevice( stringEncoding2 ) )
				{
					RackEquipmentContainerItem containerItem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding1 );
					Device device = m_webServiceDecoder.GetDevice( stringEncoding2 );

					MainDispatcher.Dispatch( new DeviceAttachedEvent( containerItem, device ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding2 ) && WebServiceDecoder.IsPowerCable( stringEncoding3 ) )
				{
					// A power cable connection needs all three strings: both rack ends and the
					// cable itself from the association data.
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					RackEquipment rackEquipment2 = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding2 );
					PowerCable powerCable = m_webServiceDecoder.GetPowerCable( stringEncoding3 );

					MainDispatcher.Dispatch( new PowerCableConnectedEvent( rackEquipment, rackEquipment2, powerCable ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsRackEquipment( stringEncoding2 ) && WebServiceDecoder.IsPowerCable( stringEncoding3 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					RackEquipment rackEquipment2 = m_webServiceDecoder.GetRackEquipment( stringEncoding2 );
					PowerCable powerCable = m_webServiceDecoder.GetPowerCable( stringEncoding3 );

					// Uses the same event type as the container case above; only how the second
					// end is decoded differs.
					MainDispatcher.Dispatch( new PowerCableConnectedEvent( rackEquipment, rackEquipment2, powerCable ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding1 );
					TagItem tag = m_webServiceDecoder.GetTag( stringEncoding2 );

					MainDispatcher.Dispatch( new TagItemAssignedEvent( rackEquipment, tag ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					TagItem tag = m_webServiceDecoder.GetTag( stringEncoding2 );

					MainDispatcher.Dispatch( new TagItemAssignedEvent( rackEquipment, tag ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					TagItem tag = m_webServiceDecoder.GetTag( stringEncoding2 );

					MainDispatcher.Dispatch( new TagItemAssignedEvent( floor, tag ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsTag( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					TagItem tag1 = m_webServiceDecoder.GetTag( stringEncoding1 );
					TagItem tag2 = m_webServiceDecoder.GetTag( stringEncoding2 );

					// A tag added to another tag produces TagItemAddedEvent, whereas a tag added
					// to equipment produces TagItemAssignedEvent.
					MainDispatcher.Dispatch( new TagItemAddedEvent( tag1, tag2 ) );
				}
				else
				{
					// Reached both for unknown combinations and for known ones whose category flag
					// is off.
					TraceEx.WriteLine( "Unknown string encoding recieved in web service listener" );
				}
			}

			// WorkOrder, WorkOrderTask
			else if ( m_changeEvents && addEvent.valueObject is WorkOrder && addEvent.secondaryValueObject is WorkOrderTask )
			{
				// Both objects are converted to model types before dispatch; the parent work order
				// comes first, as in the string-encoded branches.
				DALDARA.Mobile.Model.WorkOrder workOrder = ConvertFromWebServiceVO.ConvertWorkOrder( (DALDARA.Mobile.WebService.WorkOrder)addEvent.valueObject );
				DALDARA.Mobile.Model.WorkOrderTask workOrderTask = ConvertFromWebServiceVO.ConvertWorkOrderTask( (DALDARA.Mobile.WebService.WorkOrderTask)addEvent.secondaryValueObject );

				MainDispatcher.Dispatch( new WorkOrderTaskAddedEvent( workOrder, workOrderTask ) );
			}
			else
			{
				// Also reached when string-encoded payloads are not both present, such as a
				// string-encoded object with an empty secondary object.
				TraceEx.WriteLine( "Unknown object type recieved in web service listener" );
			}
		}

		/// <summary>
		/// Handles changes to a single object. String encodings are tested in a fixed order (room,
		/// floor equipment, container, rack equipment, container item, power cable, tag, device),
		/// and the first match decides the event; alarms, work orders and work order tasks are
		/// converted directly.
		/// </summary>
		private void DispatchUpdateEvent( UpdateEvent updateEvent )
		{
			if ( updateEvent.valueObject is StringEncodingVO )
			{
				string stringEncoding = ( (StringEncodingVO)updateEvent.valueObject ).stringEncoding;

				if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding );

					MainDispatcher.Dispatch( new RoomUpdatedEvent( room ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding );

					// Floor equipment updates are dispatched as RackUpdatedEvent, so listeners for
					// floor equipment changes subscribe to that event type.
					MainDispatcher.Dispatch( new RackUpdatedEvent( floor ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding ) )
				{
					// The container test runs before the plain rack equipment test, so an encoding
					// accepted by both is decoded as a container.
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding );

					MainDispatcher.Dispatch( new RackEquipmentUpdatedEvent( rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding );

					MainDispatcher.Dispatch( new RackEquipmentUpdatedEvent( rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding ) )
				{
					RackEquipmentContainerItem containerItem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding );

					MainDispatcher.Dispatch( new RackEquipmentContainerItemUpdatedEvent( containerItem ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsPowerCable( stringEncoding ) )
				{
					PowerCable powerCable = m_webServiceDecoder.GetPowerCable( stringEncoding );

					MainDispatcher.Dispatch( new PowerCableUpdatedEvent( powerCable ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsTag( stringEncoding ) )
				{
					// The tag branch checks the capacity flag, unlike its neighbours, which check
					// the core flag.
					TagItem tagItem = m_webServiceDecoder.GetTag( stringEncoding );

					MainDispatcher.Dispatch( new TagItemUpdatedEvent( tagItem ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsDevice( stringEncoding ) )
				{
					Device device = m_webServiceDecoder.GetDevice( stringEncoding );

					MainDispatcher.Dispatch( new DeviceUpdatedEvent( device ) );
				}
				else
				{
					TraceEx.WriteLine( "Unknown string encoding recieved in web service listener" );
				}
			}
			else if ( m_alarmEvents && updateEvent.valueObject is AlarmVO )
			{
				// The updated alarm carries its new state, so listeners can replace any stored
				// copy.
				Alarm updatedAlarm = ConvertFromWebServiceVO.ConvertAlarm( (AlarmVO)updateEvent.valueObject );
				MainDispatcher.Dispatch( new AlarmUpdatedEvent( updatedAlarm ) );
			}
			else if ( m_changeEvents && updateEvent.valueObject is WorkOrder )
			{
				DALDARA.Mobile.Model.WorkOrder workOrder = ConvertFromWebServiceVO.ConvertWorkOrder( (DALDARA.Mobile.WebService.WorkOrder)updateEvent.valueObject );
				MainDispatcher.Dispatch( new WorkOrderUpdatedEvent( workOrder ) );
			}
			else if ( m_changeEvents && updateEvent.valueObject is WorkOrderTask )
			{
				DALDARA.Mobile.Model.WorkOrderTask workOrderTask = ConvertFromWebServiceVO.ConvertWorkOrderTask( (DALDARA.Mobile.WebService.WorkOrderTask)updateEvent.valueObject );
				// Tasks are updated on their own, without their parent work order, unlike task
				// additions and removals, which carry both.
				MainDispatcher.Dispatch( new WorkOrderTaskUpdatedEvent( workOrderTask ) );
			}
			else
			{
				TraceEx.WriteLine( "Unknown object type recieved in web service listener" );
			}
		}

		/// <summary>
		/// Mirrors DispatchAddEvent for the reverse relationships, producing removed, detached,
		/// unassigned and disconnected events. The branches are tried in order and the first match
		/// wins. The container-to-container-item pair has no branch here, and the only power cable
		/// pair handled is rack equipment to rack equipment.
		/// </summary>
		private void DispatchRemoveEvent( RemoveEvent removeEvent )
		{
			if ( removeEvent.valueObject is StringEncodingVO && removeEvent.secondaryValueObject is StringEncodingVO )
			{
				string stringEncoding1 = ( (StringEncodingVO)removeEvent.valueObject ).stringEncoding;
				string stringEncoding2 = ( (StringEncodingVO)removeEvent.secondaryValueObject ).stringEncoding;

				// Same empty-string substitution as in DispatchAddEvent, used only by the power
				// cable disconnection branch.
				string stringEncoding3 = ( removeEvent.associationData is StringEncodingVO ) ? ( (StringEncodingVO)removeEvent.associationData ).stringEncoding : "";

				if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding1 ) && WebServiceDecoder.IsFloorEquipment( stringEncoding2 ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding1 );
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding2 );

					MainDispatcher.Dispatch( new FloorEquipmentRemovedEvent( room, floor ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding1 ) && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding2 ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding1 );
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentRemovedEvent( room, rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding1 ) && WebServiceDecoder.IsRackEquipment( stringEncoding2 ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding1 );
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentRemovedEvent( room, rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding1 ) && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding2 ) )
				{
					Room room = m_webServiceDecoder.GetRoom( stringEncoding1 );
					RackEquipmentContainerItem containerItem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentContainerItemRemovedEvent( room, containerItem ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentRemovedEvent( floor, rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsRackEquipment( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentRemovedEvent( floor, rackEquipment ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					RackEquipmentContainerItem containerItem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding2 );

					MainDispatcher.Dispatch( new RackEquipmentContainerItemRemovedEvent( rackEquipment, containerItem ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsCustomProperty( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					// The owner is decoded first because the property decoding needs its
					// Identifier.
					CustomProperty property = m_webServiceDecoder.GetCustomProperty( stringEncoding2, floor.Identifier );

					MainDispatcher.Dispatch( new CustomPropertyRemovedEvent( floor, property ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding1 ) && WebServiceDecoder.IsCustomProperty( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding1 );
					CustomProperty property = m_webServiceDecoder.GetCustomProperty( stringEncoding2, rackEquipment.Identifier );

					MainDispatcher.Dispatch( new CustomPropertyRemovedEvent( rackEquipment, property ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsCustomProperty( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					CustomProperty property = m_webServiceDecoder.GetCustomProperty( stringEncoding2, rackEquipment.Identifier );

					MainDispatcher.Dispatch( new CustomPropertyRemovedEvent( rackEquipment, property ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsDevice( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					Device device = m_webServiceDecoder.GetDevice( stringEncoding2 );

					MainDispatcher.Dispatch( new DeviceDetachedEvent( floor, device ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding1 ) && WebServiceDecoder.IsDevice( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding1 );
					Device device = m_webServiceDecoder.GetDevice( stringEncoding2 );

					MainDispatcher.Dispatch( new DeviceDetachedEvent( rackEquipment, device ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsDevice( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					Device device = m_webServiceDecoder.GetDevice( stringEncoding2 );

					MainDispatcher.Dispatch( new DeviceDetachedEvent( rackEquipment, device ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding1 ) && WebServiceDecoder.IsDevice( stringEncoding2 ) )
				{
					RackEquipmentContainerItem containerItem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding1 );
					Device device = m_webServiceDecoder.GetDevice( stringEncoding2 );

					MainDispatcher.Dispatch( new DeviceDetachedEvent( containerItem, device ) );
				}
				else if ( m_coreEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsRackEquipment( stringEncoding2 ) && WebServiceDecoder.IsPowerCable( stringEncoding3 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					RackEquipment rackEquipment2 = m_webServiceDecoder.GetRackEquipment( stringEncoding2 );
					PowerCable powerCable = m_webServiceDecoder.GetPowerCable( stringEncoding3 );

					// The cable comes from the association data, while the two ends come from the
					// primary and secondary objects.
					MainDispatcher.Dispatch( new PowerCableDisconnectedEvent( rackEquipment, rackEquipment2, powerCable ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsRackEquipmentContainer( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipmentContainer( stringEncoding1 );
					TagItem tag = m_webServiceDecoder.GetTag( stringEncoding2 );

					MainDispatcher.Dispatch( new TagItemUnassignedEvent( rackEquipment, tag ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsRackEquipment( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					RackEquipment rackEquipment = m_webServiceDecoder.GetRackEquipment( stringEncoding1 );
					TagItem tag = m_webServiceDecoder.GetTag( stringEncoding2 );

					MainDispatcher.Dispatch( new TagItemUnassignedEvent( rackEquipment, tag ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsFloorEquipment( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					FloorEquipment floor = m_webServiceDecoder.GetFloorEquipment( stringEncoding1 );
					TagItem tag = m_webServiceDecoder.GetTag( stringEncoding2 );

					MainDispatcher.Dispatch( new TagItemUnassignedEvent( floor, tag ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsTag( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					TagItem tag1 = m_webServiceDecoder.GetTag( stringEncoding1 );
					TagItem tag2 = m_webServiceDecoder.GetTag( stringEncoding2 );

					// A tag removed from another tag produces TagItemRemovedEvent, whereas a tag
					// removed from equipment produces TagItemUnassignedEvent.
					MainDispatcher.Dispatch( new TagItemRemovedEvent( tag1, tag2 ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsRackEquipmentContainerItem( stringEncoding1 ) && WebServiceDecoder.IsTag( stringEncoding2 ) )
				{
					RackEquipmentContainerItem containeritem = m_webServiceDecoder.GetRackEquipmentContainerItem( stringEncoding1 );
					TagItem tag = m_webServiceDecoder.GetTag( stringEncoding2 );

					// This container item and tag pair is tested last here, after the tag-to-tag
					// branch, whereas in DispatchAddEvent it comes before the device branches.
					MainDispatcher.Dispatch( new TagItemUnassignedEvent( containeritem, tag ) );
				}
				else
				{
					TraceEx.WriteLine( "Unknown string encoding recieved in web service listener" );
				}
			}

			// WorkOrder, WorkOrderTask
			else if ( m_changeEvents && removeEvent.valueObject is WorkOrder && removeEvent.secondaryValueObject is WorkOrderTask )
			{
				DALDARA.Mobile.Model.WorkOrder workOrder = ConvertFromWebServiceVO.ConvertWorkOrder( (DALDARA.Mobile.WebService.WorkOrder)removeEvent.valueObject );
				DALDARA.Mobile.Model.WorkOrderTask workOrderTask = ConvertFromWebServiceVO.ConvertWorkOrderTask( (DALDARA.Mobile.WebService.WorkOrderTask)removeEvent.secondaryValueObject );
				MainDispatcher.Dispatch( new WorkOrderTaskRemovedEvent( workOrder, workOrderTask ) );
			}
			else
			{
				// Reached for any payload shape other than two string encodings or a work order
				// with a task, or when the change flag is off.
				TraceEx.WriteLine( "Unknown object type recieved in web service listener" );
			}
		}

		/// <summary>
		/// Handles deletion of a single object: rooms and tags from string encodings, plus alarms
		/// and work orders. Other string-encoded kinds, such as racks or devices, are traced as
		/// unknown.
		/// </summary>
		private void DispatchDeleteEvent( DeleteEvent deleteEvent )
		{
			if ( deleteEvent.valueObject is StringEncodingVO )
			{
				string stringEncoding = ( (StringEncodingVO)deleteEvent.valueObject ).stringEncoding;

				if ( m_coreEvents && WebServiceDecoder.IsRoom( stringEncoding ) )
				{
					Room deletedRoom = m_webServiceDecoder.GetRoom( stringEncoding );
					MainDispatcher.Dispatch( new RoomDeletedEvent( deletedRoom ) );
				}
				else if ( m_capacityEvents && WebServiceDecoder.IsTag( stringEncoding ) )
				{
					TagItem deletedItem = m_webServiceDecoder.GetTag( stringEncoding );
					MainDispatcher.Dispatch( new TagItemDeletedEvent( deletedItem ) );
				}
				else
				{
					TraceEx.WriteLine( "Unknown string encoding recieved in web service listener" );
				}
			}
			else if ( m_alarmEvents && deleteEvent.valueObject is AlarmVO )
			{
				Alarm deletedAlarm = ConvertFromWebServiceVO.ConvertAlarm( (AlarmVO)deleteEvent.valueObject );
				// The deleted alarm is converted in full, so listeners can match it against stored
				// alarms.
				MainDispatcher.Dispatch( new AlarmDeletedEvent( deletedAlarm ) );
			}
			else if ( m_changeEvents && deleteEvent.valueObject is WorkOrder )
			{
				DALDARA.Mobile.Model.WorkOrder workOrder = ConvertFromWebServiceVO.ConvertWorkOrder( (DALDARA.Mobile.WebService.WorkOrder)deleteEvent.valueObject );
				MainDispatcher.Dispatch( new WorkOrderDeletedEvent( workOrder ) );
			}
			else
			{
				TraceEx.WriteLine( "Unknown object type recieved in web service user listener" );
			}
		}

		/// <summary>
		/// Builds the subscription list from the four flags: three entries for alarms, five for
		/// core objects and twelve for change objects. Example: alarms and core on, the rest off,
		/// gives 3 + 5 = 8 entries. Capacity has no entries of its own; tag notifications arrive
		/// through the core string-encoding subscriptions, so capacity events are dispatched only
		/// when core events are also on.
		/// </summary>
		private static ModelChangeEventRegistrationVO[] BuildEventRegistrationArray( bool alarmEvents, bool coreEvents, bool changeEvents, bool capacityEvents )
		{
			List<ModelChangeEventRegistrationVO> list = new List<ModelChangeEventRegistrationVO>();
			if ( alarmEvents )
			{
				// Each pair names a server-side event class and a value object class as fully
				// qualified strings; they must match the server's names exactly, or that
				// subscription never delivers anything.
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.CreateEvent", "com.daldara.config.device.alarm.handheld.AlarmVO" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.config.device.alarm.handheld.AlarmVO" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.DeleteEvent", "com.daldara.config.device.alarm.handheld.AlarmVO" ) );
			}

			if ( coreEvents )
			{
				// Every core object kind is string-encoded, so these five entries cover rooms,
				// equipment, cables, devices, properties and tags alike.
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.CreateEvent", "com.daldara.itil.core.handheld.sfl.vo.StringEncodingVO" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.itil.core.handheld.sfl.vo.StringEncodingVO" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.DeleteEvent", "com.daldara.itil.core.handheld.sfl.vo.StringEncodingVO" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.AddEvent", "com.daldara.itil.core.handheld.sfl.vo.StringEncodingVO" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.RemoveEvent", "com.daldara.itil.core.handheld.sfl.vo.StringEncodingVO" ) );
			}

			if ( changeEvents )
			{
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.CreateEvent", "com.daldara.itil.change.sfl.vo.WorkOrder" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.itil.change.sfl.vo.WorkOrder" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.DeleteEvent", "com.daldara.itil.change.sfl.vo.WorkOrder" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.AddEvent", "com.daldara.itil.change.sfl.vo.WorkOrder" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.RemoveEvent", "com.daldara.itil.change.sfl.vo.WorkOrder" ) );
				// For the task classes only UpdateEvent is registered; task additions and removals
				// arrive through the AddEvent and RemoveEvent entries for WorkOrder above.
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.itil.change.sfl.vo.WorkOrderAddTask" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.itil.change.sfl.vo.WorkOrderConnectCableTask" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.itil.change.sfl.vo.WorkOrderDisconnectCableTask" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.itil.change.sfl.vo.WorkOrderMoveTask" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.itil.change.sfl.vo.WorkOrderRemoveTask" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.itil.change.sfl.vo.WorkOrderSystemTask" ) );
				list.Add( CreateEventRegistration( "com.daldara.dsmf.services.event.events.UpdateEvent", "com.daldara.itil.change.sfl.vo.WorkOrderUserTask" ) );
			}

			// With every flag false this returns an empty array, which is still sent at
			// registration and unregistration.
			return list.ToArray();
		}

		/// <summary>
		/// Builds one subscription entry from an event class name and a value object class name.
		/// </summary>
		private static ModelChangeEventRegistrationVO CreateEventRegistration( string eventClass, string valueObjectClass )
		{
			ModelChangeEventRegistrationVO eventObject = new ModelChangeEventRegistrationVO();

			eventObject.modelChangeEventClass = eventClass;
			eventObject.valueObjectClass = valueObjectClass;

			return eventObject;
		}
	}
}
