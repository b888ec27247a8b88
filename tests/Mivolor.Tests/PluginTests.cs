/*
 * Compiles a small plug-in from source into the modules folder of an IsolatedLibrary. Inside that
 * library's Run, which executes in a fresh AppDomain, it loads the plug-in through
 * PluginInitializer. It records what Initialize registers, creates the registered action and
 * module from their descriptors, and pushes them through a serialization round trip and a Clone.
 * Every observation is reduced to a bool, string or int inside Run and compared to one expected
 * array outside it. A second test checks that a missing modules folder loads nothing and that an
 * unreadable dll is skipped while a valid one still loads.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// L3: the server loads modules/*.dll beside the library, creates each IPlugin with its own
	/// context, creates the actions and analytics modules the plug-in registered by descriptor, and
	/// keeps them in the configuration as bytes. The plug-in is compiled here from source.
	/// </summary>
	public class PluginTests
	{
		/// <summary>
		/// The plug-in registers one script action and one module with a license count of 2. The
		/// test assembly does not reference the compiled types, so their Template, LastNote and
		/// Threshold fields are reached by reflection.
		/// </summary>
		private const string PluginSource = @"
using System;
using Mivolor.VMS;
namespace TestPlugin
{
	public class CounterPlugin : IPlugin
	{
		public Guid ID { get { return new Guid(""7d1d0a5e-0000-4000-8000-000000000001""); } }
		public string Name { get { return ""Counter plug-in""; } }
		public string Description { get { return ""Counts""; } }
		public void Initialize(IApiContext context)
		{
			context.RegisterScriptAction(typeof(NoteAction));
			context.RegisterModule(new Guid(""7d1d0a5e-0000-4000-8000-000000000010""), ""Counter"", 2, typeof(CounterModule));
		}
		public void Free() { }
	}
	[Serializable]
	public class NoteAction : IExternalAction
	{
		public string Template = """";
		public string LastNote;
		public string Name { get { return ""Note""; } }
		public void Execute(ICameraScriptContext context) { LastNote = context.ReplaceVariablesWithValues(Template); }
		public IExternalActionEditControl GetEditControl() { return null; }
	}
	[Serializable]
	public class CounterModule : IExternalModule
	{
		public int Threshold = 1;
		public IExternalVideoDetector CreateVideoDetector(IApiContext context, Guid cameraId) { return null; }
		public IExternalModuleEditControl GetEditControl() { return null; }
	}
}";

		[Fact]
		public void PluginActionsAndModulesAreCreatedAndKeptAsBytes()
		{
			using( var lib = new IsolatedLibrary() )
			{
				// This must run before lib.Run, so that the dll is in the modules folder when
				// Initialize scans it.
				CompilePlugin( lib, "TestPlugin" );

				var results = lib.Run( () => {
					// Initialize's return value becomes the first element of the results and is
					// expected to be true.
					var loaded = PluginInitializer.Initialize();
					var context = new RecordingApiContext();
					// The factory gives every plug-in the same RecordingApiContext, after noting
					// which plug-in id asked for it. Single() requires exactly one descriptor and
					// exactly one created plug-in.
					var plugin = PluginInitializer.TryCreatePlugins( PluginInitializer.GetDescriptors().Single(), id => context.For( id ) ).Single();

					var actionType = context.ScriptActions.Single();
					// The descriptor names the action by plug-in id, assembly full name and type
					// full name, which is all TryCreateAction gets.
					var action = PluginInitializer.TryCreateAction( new ExternalActionDesc( plugin.ID, actionType.Assembly.FullName, actionType.FullName ) );
					actionType.GetField( "Template" ).SetValue( action, "%CameraName%: %EventShortDesc%" );
					var scriptAction = new CameraScriptExternalAction();
					scriptAction.SetRealAction( action );
					// The configuration travels serialized; the action comes back from its bytes.
					var stored = (CameraScriptExternalAction) Kernel.DeserializeObject( Kernel.SerializeObject( scriptAction ) );
					var restored = stored.GetRealAction();
					var cameraEvent = new CameraEvent( Guid.NewGuid(), Guid.Empty, CameraEventType.External, Guid.NewGuid(), DateTime.Now );
					restored.Execute( new CameraScriptContext( Guid.NewGuid(), cameraEvent, new List<CameraScriptVariableValue> {
						new CameraScriptVariableValue( CameraScriptVariableType.CameraName, "Gate" ),
						new CameraScriptVariableValue( CameraScriptVariableType.EventShortDesc, "door open" ) } ) );

					var module = context.Modules.Single();
					// The registration tuple holds the module id, name, license count widened to
					// int, and type. Only the id, name and type are combined with the plug-in id
					// here, besides the count.
					var realModule = PluginInitializer.TryCreateModule( new ExternalModuleDesc( module.Item1, module.Item2, module.Item3, plugin.ID, module.Item4.Assembly.FullName, module.Item4.FullName ) );
					module.Item4.GetField( "Threshold" ).SetValue( realModule, 9 );
					var cameraModule = new ExternalCameraModule( module.Item1, module.Item2, realModule );
					// The clone's GetRealModule yields a different instance (ReferenceEquals is
					// false) that still carries Threshold 9. The clone also compares Equal to the
					// original.
					var copy = (ExternalCameraModule) cameraModule.Clone();
					var restoredModule = copy.GetRealModule();

					// The order of this array must match the expected array below, one entry per
					// check.
					return new object[] {
						loaded, context.PluginId == plugin.ID, plugin.Name,
						restored.GetType().GetField( "LastNote" ).GetValue( restored ),
						copy.GetModuleName(), restoredModule.GetType().GetField( "Threshold" ).GetValue( restoredModule ),
						ReferenceEquals( restoredModule, realModule ), copy.Equals( cameraModule ),
						PluginInitializer.TryCreateAction( new ExternalActionDesc( plugin.ID, actionType.Assembly.FullName, "TestPlugin.Missing" ) ) == null,
						PluginInitializer.TryFreePlugin( plugin ) };
				} );

				// In order: loaded, the context saw the plug-in's id, the name, the note written
				// by the restored action, the module name, the threshold, not the same instance,
				// equal clone, null for a missing type, and freed.
				Assert.Equal( new object[] { true, true, "Counter plug-in", "Gate: door open", "Counter", 9, false, true, true, true }, results );
			}
		}

		[Fact]
		public void AMissingFolderLoadsNothingAndABrokenFileIsSkipped()
		{
			// With no modules folder, Initialize still returns true and there are zero
			// descriptors.
			using( var noModules = new IsolatedLibrary() )
				Assert.Equal( new object[] { true, 0 }, noModules.Run( () => new object[] { PluginInitializer.Initialize(), PluginInitializer.GetDescriptors().Count } ) );

			using( var broken = new IsolatedLibrary() )
			{
				// A text file under a .dll name sits beside the compiled plug-in. Initialize still
				// succeeds and only the valid plug-in yields a descriptor.
				broken.Write( Path.Combine( "modules", "Broken.dll" ), "not an assembly" );
				CompilePlugin( broken, "TestPlugin" );
				Assert.Equal( new object[] { true, 1 }, broken.Run( () => new object[] { PluginInitializer.Initialize(), PluginInitializer.GetDescriptors().Count } ) );
			}
		}

		private static void CompilePlugin( IsolatedLibrary lib, string name )
		{
			// CreateDirectory does nothing if the folder exists, so calling this after Write has
			// created it is harmless.
			Directory.CreateDirectory( Path.Combine( lib.Directory, "modules" ) );
			using( var compiler = new Microsoft.CSharp.CSharpCodeProvider() )
			{
				// The plug-in is compiled against the Mivolor.VMS.dll copy inside the isolated
				// directory, so it binds to the same library that Run loads.
				var options = new CompilerParameters( new[] { "System.dll", "System.Drawing.dll", Path.Combine( lib.Directory, "Mivolor.VMS.dll" ) },
					Path.Combine( lib.Directory, "modules", name + ".dll" ) );
				var result = compiler.CompileAssemblyFromSource( options, PluginSource );
				// Only errors fail the test, warnings are ignored. Asserting on the text of the
				// errors puts the compiler messages into the failure output.
				Assert.Empty( result.Errors.Cast<CompilerError>().Where( e => !e.IsWarning ).Select( e => e.ToString() ) );
			}
		}
	}

	/// <summary>The server's side of IApiContext, as far as a plug-in registers things at start.</summary>
	public sealed class RecordingApiContext : IApiContext
	{
		/// <summary>
		/// This is set by For and holds only the last plug-in id that asked for a context.
		/// </summary>
		public Guid PluginId;
		public readonly List<Type> ScriptActions = new List<Type>();
		/// <summary>
		/// The license count arrives as a byte and is stored as an int.
		/// </summary>
		public readonly List<Tuple<Guid, string, int, Type>> Modules = new List<Tuple<Guid, string, int, Type>>();

		/// <summary>
		/// Returns this same instance for every plug-in, so registrations from several plug-ins
		/// would collect in one pair of lists.
		/// </summary>
		public IApiContext For( Guid pluginId )
		{
			PluginId = pluginId;
			return this;
		}

		public void RegisterScriptAction( Type actionType ) => ScriptActions.Add( actionType );
		public void RegisterModule( Guid moduleId, string moduleName, byte licenseCount, Type moduleType ) => Modules.Add( Tuple.Create( moduleId, moduleName, (int) licenseCount, moduleType ) );

		/// <summary>
		/// Every member beyond the two registrations throws NotSupportedException, so a plug-in
		/// that calls any of them during Initialize makes the test fail.
		/// </summary>
		public void RegisterEventSubsciber( IEventSubscriber subsciber ) => throw new NotSupportedException();
		public void UnRegisterEventSubsciber( IEventSubscriber subsciber ) => throw new NotSupportedException();
		public void RegisterServerHealthSubsciber( IServerHealthSubscriber subsciber ) => throw new NotSupportedException();
		public void UnRegisterServerHealthSubsciber( IServerHealthSubscriber subsciber ) => throw new NotSupportedException();
		public void RegisterHttpRequestResponder( IHttpRequestResponder responder ) => throw new NotSupportedException();
		public void UnRegisterHttpRequestResponder( IHttpRequestResponder responder ) => throw new NotSupportedException();
		public void DeleteFRCardsByGroupName( string groupName ) => throw new NotSupportedException();
		public ServerInfo GetServerInfo() => throw new NotSupportedException();
		public List<T> GetConfigurationObjects<T>() where T : class => throw new NotSupportedException();
		public T GetConfigurationObject<T>( Guid id ) where T : class, IObject => throw new NotSupportedException();
		public T GetConfigurationObject<T>( string name ) where T : class, INamed => throw new NotSupportedException();
		public T GetConfigurationObject<T>( Predicate<T> match ) where T : class, IObject => throw new NotSupportedException();
		public void ChangeConfigurationObject( BaseObject obj ) => throw new NotSupportedException();
		public void DeleteConfigurationObject( BaseObject obj ) => throw new NotSupportedException();
		public CounterAnalyticsResult GetCounterState( Guid cameraId ) => throw new NotSupportedException();
		public List<FRAnalyticsResult> GetFRCounterStates( Guid cameraId ) => throw new NotSupportedException();
		public void RaiseEvent( Guid cameraId, CameraAlarmLevel level, string message, string description ) => throw new NotSupportedException();
		public void RaiseEvent( Guid cameraId, CameraAlarmLevel level, ExternalEventInfo info ) => throw new NotSupportedException();
		public IPtzControl CreatePtzControl() => throw new NotSupportedException();
		public bool StartForcedRecord( Guid cameraId, int lengthInSec ) => throw new NotSupportedException();
		public bool StopForcedRecord( Guid cameraId ) => throw new NotSupportedException();
		public bool SwitchToBaseStream( Guid cameraId, int lengthInSec ) => throw new NotSupportedException();
		public bool DisableFrameSkipping( Guid cameraId, int lengthInSec ) => throw new NotSupportedException();
	}
}
