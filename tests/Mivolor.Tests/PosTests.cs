/*
 * Checks the overlay text that a POS operation produces for each register kind. It also checks how
 * operation codes map to protocols and user strings and parse back from them, and how the POS
 * colour scheme file is read, updated and written. The colour tests find the file under
 * XDG_DATA_HOME, a process-wide setting, so they sit in the "GlobalSettings" collection. Each
 * restores the variable and deletes its temporary folder in finally. Because the scheme loads once
 * per AppDomain, the default-file test runs inside an IsolatedLibrary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Mivolor.VMS;
using Mivolor.VMS.Properties;
using Xunit;

namespace Mivolor.Tests
{
	public class PosTests
	{
		/// <summary>
		/// A fixed time keeps the formatted date and time in the expected strings predictable.
		/// </summary>
		private static readonly DateTime Time = new DateTime( 2024, 1, 2, 14, 5, 9 );

		[Fact]
		public void OperationOverlayTextNamesTimeCashierOperationAndProduct()
		{
			var operation = new PosOperation
			{
				Time = Time,
				UserID = 12,
				OperationType = PosOperationType.Atol2_Registration,
				Product = new PosOperationProduct { ProductName = "Milk\r\n1 l" },
			};

			// The format is "HH:mm:ss (UserID): type: product". The product's line break becomes a
			// space, so "Milk\r\n1 l" reads "Milk 1 l".
			Assert.Equal( $"14:05:09 (12): {Resources.PosOperationType_Atol2_Registration}: Milk 1 l", operation.GetOSDString() );
		}

		[Fact]
		public void OverlayTextFollowsTheRegisterKindOfTheOperation()
		{
			PosOperation Op( PosOperationType type, string description = "", PosOperationProduct product = null ) =>
				new PosOperation { Time = Time, UserID = 12, UserName = "Ann", OperationType = type, Description = description, Product = product };

			// Some operation types produce no overlay text at all.
			Assert.Equal( "", Op( PosOperationType.Atol2_Activity ).GetOSDString() );
			Assert.Equal( "", Op( PosOperationType.Iiko_OrderPaid ).GetOSDString() );
			// A receipt begin gives the date as yyyy.MM.dd, the time, the type text and the user
			// name.
			Assert.Equal( $"2024.01.02 14:05:09 {PosOperationType.Ixsario_ReceiptSellBegin.ToUserString()} Ann", Op( PosOperationType.Ixsario_ReceiptSellBegin ).GetOSDString() );
			Assert.Equal( "", Op( PosOperationType.Ixsario_ItemAddFromBarcode ).GetOSDString() );
			// A position shows the product name and code. The loyalty card line adds the
			// description after the type, and the login line puts it in parentheses.
			Assert.Equal( "Bread 4607", Op( PosOperationType.Ixsario_AppendPosition, product: new PosOperationProduct { ProductName = "Bread", ProductCode = "4607" } ).GetOSDString() );
			Assert.Equal( $"{PosOperationType.Ixsario_UsingLoyaltyCard.ToUserString()} card 77", Op( PosOperationType.Ixsario_UsingLoyaltyCard, "card 77" ).GetOSDString() );
			Assert.Equal( $"{PosOperationType.Ixsario_Login.ToUserString()} (desk 2)", Op( PosOperationType.Ixsario_Login, "desk 2" ).GetOSDString() );
			// An Axiom report start shows the date, time and user, but no type text.
			Assert.Equal( "2024.01.02 14:05:09 Ann", Op( PosOperationType.Axiom_ReportStart ).GetOSDString() );
			// The product code "RUR" is shown as the currency text from the resources.
			Assert.Equal( $"{PosOperationType.Axiom_ReportAmount.ToUserString()} {Resources.PosOperation_AxiomOSDCurrency}", Op( PosOperationType.Axiom_ReportAmount, product: new PosOperationProduct { ProductCode = "RUR" } ).GetOSDString() );
		}

		[Fact]
		public void OperationCodesBelongToTheirRegisterKindByNumber()
		{
			// Protocols follow code ranges: 26 is Atol2, 27 to 157 is Iiko, and 158 starts
			// Ixsario.
			Assert.Equal( PosProtocol.Atol2TCP, ( (PosOperationType)26 ).ToPosTerminalType() );
			Assert.Equal( PosProtocol.Iiko, ( (PosOperationType)27 ).ToPosTerminalType() );
			Assert.Equal( PosProtocol.Iiko, ( (PosOperationType)157 ).ToPosTerminalType() );
			Assert.Equal( PosProtocol.IxsarioUdp, ( (PosOperationType)158 ).ToPosTerminalType() );
			Assert.Equal( PosProtocol.IxsarioUdp, PosOperationType.Ixsario_ScanCheckableCouponBarcode.ToPosTerminalType() );
			Assert.Equal( PosProtocol.Axiom, PosOperationType.Axiom_ReportStart.ToPosTerminalType() );

			Assert.True( PosOperationType.Iiko_OrderOpened.IsStartOfCheck() );
			Assert.False( PosOperationType.Iiko_OrderPaid.IsStartOfCheck() );
			Assert.True( PosOperationType.Axiom_ReportEnd.DoNotKeepIfNotInCurrentCheck() );
			Assert.False( PosOperationType.Atol2_Payment.DoNotKeepIfNotInCurrentCheck() );

			// The label is the protocol's user string, then ": ", then the type's user string in
			// lower case.
			string label = PosOperationType.Atol2_Storno.ToUserStringWithTerminalType();
			Assert.Equal( $"{PosProtocol.Atol2TCP.ToUserString()}: {PosOperationType.Atol2_Storno.ToUserString().ToLower()}", label );
			// FromUserString matches regardless of case. Given the protocol-prefixed label, it
			// yields Atol2_Activity and not Atol2_Storno.
			Assert.Equal( PosOperationType.Atol2_Storno, PosOperationTypeExtension.FromUserString( PosOperationType.Atol2_Storno.ToUserString().ToUpperInvariant() ) );
			Assert.Equal( PosOperationType.Atol2_Activity, PosOperationTypeExtension.FromUserString( label ) );
			Assert.Equal( PosProtocol.Axiom, PosProtocolExtension.FromUserString( PosProtocol.Axiom.ToUserString() ) );
		}
	}

	/// <summary>
	/// Tests in this collection do not run in parallel with each other, since they change
	/// XDG_DATA_HOME for the whole process.
	/// </summary>
	[Collection( "GlobalSettings" )]
	public class PosColorSchemeTests
	{
		[Fact]
		public void ColourSchemeIsLoadedFromItsFileAndSavedBack()
		{
			// The old value is saved so that finally can put it back, even when it was unset
			// (null).
			string saved = Environment.GetEnvironmentVariable( "XDG_DATA_HOME" );
			string root = Path.Combine( Path.GetTempPath(), "mivolor-pos-" + Guid.NewGuid().ToString( "N" ) );
			string folder = Path.Combine( root, Brand.GetClientNameEN() );
			Directory.CreateDirectory( folder );
			try
			{
				Environment.SetEnvironmentVariable( "XDG_DATA_HOME", root );
				string file = Path.Combine( folder, "POSColorScheme.config" );
				// The four entries are a valid #AARRGGBB colour, an unknown operation name, an
				// unreadable colour and an empty value.
				File.WriteAllText( file,
					"<PosColorScheme><add key=\"Atol2_Storno\" value=\"#800A0B0C\" /><add key=\"NoSuchOperation\" value=\"#FFFFFFFF\" />" +
					"<add key=\"Atol2_Error\" value=\"not a colour\" /><add key=\"Atol2_Payment\" value=\"\" /></PosColorScheme>" );

				// #800A0B0C gives A=128, R=10, G=11 and B=12. The unknown key does not stop the
				// other entries from loading.
				Assert.Equal( Color.FromArgb( 128, 10, 11, 12 ), POSColorSchemeConfig.GetPosOperationColor( PosOperationType.Atol2_Storno ) );
				// An unreadable or empty value gives no colour (null) rather than a default.
				Assert.Null( POSColorSchemeConfig.GetPosOperationColor( PosOperationType.Atol2_Error ) );
				Assert.Null( POSColorSchemeConfig.GetPosOperationColor( PosOperationType.Atol2_Payment ) );

				POSColorSchemeConfig.UpdatePosColorScheme( new List<KeyValuePair<PosOperationType, Color?>>
				{
					new KeyValuePair<PosOperationType, Color?>( PosOperationType.Atol2_Payment, Color.FromArgb( 255, 1, 2, 3 ) ),
					new KeyValuePair<PosOperationType, Color?>( PosOperationType.Atol2_Storno, null ),
				} );

				Assert.Equal( Color.FromArgb( 255, 1, 2, 3 ), POSColorSchemeConfig.GetPosOperationColor( PosOperationType.Atol2_Payment ) );
				Assert.Null( POSColorSchemeConfig.GetPosOperationColor( PosOperationType.Atol2_Storno ) );
				var written = XDocument.Load( file ).Descendants( "add" ).Select( e => e.Attribute( "key" ).Value + "=" + e.Attribute( "value" ).Value );
				// The file is rewritten with just the updated entries, in the order passed. A
				// colour is written as upper-case #AARRGGBB and a null colour as an empty value.
				Assert.Equal( new[] { "Atol2_Payment=#FF010203", "Atol2_Storno=" }, written );

				// In the built-in default scheme, Atol2_Storno is red.
				Assert.Contains( POSColorSchemeConfig.GetDefaultPosColorScheme(), p => p.Key == PosOperationType.Atol2_Storno && p.Value.ToArgb() == Color.Red.ToArgb() );
				Assert.Throws<ArgumentNullException>( () => POSColorSchemeConfig.UpdatePosColorScheme( null ) );
			}
			finally
			{
				Environment.SetEnvironmentVariable( "XDG_DATA_HOME", saved );
				// This deletes recursively, because the test wrote the scheme file inside the
				// folder.
				Directory.Delete( root, true );
			}
		}

		/// <summary>
		/// On a data folder the client has never used, the first load writes the default scheme
		/// there. The scheme loads once per AppDomain, so this runs in a fresh one.
		/// </summary>
		[Fact]
		public void DefaultSchemeIsWrittenToAFreshDataFolder()
		{
			string saved = Environment.GetEnvironmentVariable( "XDG_DATA_HOME" );
			string root = Path.Combine( Path.GetTempPath(), "mivolor-pos-" + Guid.NewGuid().ToString( "N" ) );
			try
			{
				Environment.SetEnvironmentVariable( "XDG_DATA_HOME", root );
				using( var lib = new IsolatedLibrary() )
					Assert.Equal( Color.Red.ToArgb(), lib.Run( () => POSColorSchemeConfig.GetPosOperationColor( PosOperationType.Atol2_Storno )?.ToArgb() ) );
				// The default file lands under the temporary root, at <client
				// name>/POSColorScheme.config.
				Assert.True( File.Exists( Path.Combine( root, Brand.GetClientNameEN(), "POSColorScheme.config" ) ) );
			}
			finally
			{
				Environment.SetEnvironmentVariable( "XDG_DATA_HOME", saved );
				// root is only created by the code under test, so it is deleted only if it exists.
				if( Directory.Exists( root ) )
					Directory.Delete( root, true );
			}
		}
	}
}
