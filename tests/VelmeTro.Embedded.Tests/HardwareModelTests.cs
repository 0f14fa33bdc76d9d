/*
 * Unit tests for the hardware model's standalone rules: version comparison, metric conversion,
 * method code maps, reply and module-list parsing, event dispatch, transport replies and unit
 * filters. Private static and instance members of Connection and TransportServer are called by
 * reflection through CallPrivate. FakeUnit builds a small unit tree for the filter parser, with no
 * control and no properties.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FKeyTest;
using VelmeTro.Embedded;
using VelmeTro.WinCE.HelperClasses;
using Xunit;
using static VelmeTro.Embedded.HardwareModel;

/// <summary>The hardware model's own rules: versions, conversions, replies, events and filters.</summary>
public class HardwareModelTests
{
    private static object CallPrivate(Type type, string method, object target, params object[] args)
    {
        // A null target serves for the static methods, and the server instance for GetReply.
        return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).Invoke(target, args);
    }

    [Fact]
    public void VersionsCompareByPartThenBeta()
    {
        // Missing parts count as zero ("1.2" equals "1.2.0"), and a beta suffix sorts below its
        // release ("3_b2" < "3").
        Assert.Equal(0, UpdatableVersion.Compare("V01.36", "V01.36"));
        Assert.Equal(1, UpdatableVersion.Compare("V01.40", "V01.36"));
        Assert.Equal(-1, UpdatableVersion.Compare("V01.35", "V01.36"));
        Assert.Equal(0, UpdatableVersion.Compare("1.2", "1.2.0"));
        Assert.Equal(-1, UpdatableVersion.Compare("3_b2", "3"));
        Assert.Equal(1, UpdatableVersion.Compare("1.2", "1.2.0_b1"));
        Assert.Equal("1.2", UpdatableVersion.GetVersionWithoutBuildNo("1.2.3"));
    }

    [Fact]
    public void MetricsConverterRoundsAwayFromZeroFromPoint555()
    {
        var unit = new SimpleMetricsConverter(default(Metrics), 1);
        // With factor 1, 2.6 becomes 3 but 2.5 stays 2, and negative values mirror that; with
        // factor 0.001, 0.1234 gives 123 and 10 gives 0.01 back.
        Assert.Equal(3, unit.ToControl(2.6));
        Assert.Equal(2, unit.ToControl(2.5));
        Assert.Equal(-3, unit.ToControl(-2.6));
        Assert.Equal(0, unit.ToControl(0));
        var micron = new SimpleMetricsConverter(default(Metrics), 0.001);
        Assert.Equal(123, micron.ToControl(0.1234));
        Assert.Equal(0.01, micron.ToMetrics(10), 10);
    }

    [Fact]
    public void MethodConvertersMapBothWaysAndHelperGroupsByNumber()
    {
        var converters = new CompoundMethods.IdConverter[] { new DiscoveryMethodConverter(), new GardazoeMethodConverter(), new ViperMethodConverter() };
        foreach (var converter in converters)
        {
            // Every code from 0 to 31 that maps to a method must map back to the same code, and -1
            // is UNDEF.
            for (int code = 0; code < 32; code++)
            {
                Method method = converter.FromHardware(code);
                if (method != Method.UNDEF)
                    Assert.Equal(code, converter.ToHardware(method));
            }
            Assert.Equal(Method.UNDEF, converter.FromHardware(-1));
        }
        Assert.Equal(Method.IL_DIC, converters[0].FromHardware(8));
        Assert.Equal(Method.RESERVED1, converters[0].FromHardware(15));
        Assert.Equal(Method.Fluo, converters[1].FromHardware(10));
        // ToHardware returns -1 for a method that the converter's hardware has no code for.
        Assert.Equal(-1, converters[1].ToHardware(Method.IL_OBL));
        Assert.Equal(Method.IL_UV, converters[2].FromHardware(1));
        Assert.Equal(-1, converters[2].ToHardware(Method.TL_PH));

        Assert.True(Helper.IsILDICMethod(converters[0].FromHardware(8)));
        Assert.False(Helper.IsILDICMethod(Method.TL_DIC));
        Assert.True(Helper.IsCombiMethod(converters[0].FromHardware(11)));
        Assert.False(Helper.IsCombiMethod(Method.Fluo));
    }

    [Fact]
    public void ReplyIdsGiveErrorCodesAndModuleListsGiveStandAndIds()
    {
        // Examples of reply ids and the error code each must give; the four-digit "7100" falls to
        // Unknown.
        var codes = new Dictionary<string, int>
        {
            { "71022", -1 },
            { "71198", (int)CommunicationExceptionCode.ParameterError },
            { "71298", (int)CommunicationExceptionCode.SequenceError },
            { "71398", (int)CommunicationExceptionCode.FlowError },
            { "71997", (int)CommunicationExceptionCode.FUI_ERR },
            { "71998", (int)CommunicationExceptionCode.IDError },
            { "71999", (int)CommunicationExceptionCode.CommunicationError },
            { "71900", (int)CommunicationExceptionCode.UnknownError },
            { "71498", (int)CommunicationExceptionCode.Unknown },
            { "7100", (int)CommunicationExceptionCode.Unknown },
        };
        foreach (var pair in codes)
            Assert.Equal(pair.Value, (int)CallPrivate(typeof(Connection), "GetErrorCode", null, pair.Key));

        var ids = new List<int>();
        // FillIdList returns the first entry and fills the list with the others as integers,
        // skipping "x" and keeping "-3"; the list is refilled on each call, not appended to.
        Assert.Equal("S", CallPrivate(typeof(Connection), "FillIdList", null, ids, new[] { "S", "70", "71", "76" }));
        Assert.Equal(new[] { 70, 71, 76 }, ids);
        Assert.Equal("70", CallPrivate(typeof(Connection), "FillIdList", null, ids, new[] { "70", "71" }));
        Assert.Equal(new[] { 70, 71 }, ids);
        Assert.Equal("STAND", CallPrivate(typeof(Connection), "FillIdList", null, ids, new[] { "STAND", "x", "71", "-3" }));
        Assert.Equal(new[] { 71, -3 }, ids);
    }

    [Fact]
    public void DispatcherFiresEventsByTheirFiveDigitCode()
    {
        var fired = new List<string>();
        var dispatcher = new EventDispatcher();
        dispatcher.Add(49021, (cmd, parms) => fired.Add(cmd + "|" + parms));
        dispatcher.Add(12345, (cmd, parms) => fired.Add(cmd + "|" + parms));
        // The leading "$" is optional, the first five digits select the handler, and the rest goes
        // to it unchanged.
        dispatcher.Dispatch("$49021 3 120");
        dispatcher.Dispatch("49021 5 7");
        dispatcher.Dispatch("$12345ab");
        // A code shorter than five digits, a non-numeric code and an unregistered code all fire
        // nothing.
        dispatcher.Dispatch("$4902");
        dispatcher.Dispatch("$ABCDE 1");
        dispatcher.Dispatch("$77021 1");
        Assert.Equal(new[] { "49021| 3 120", "49021| 5 7", "12345|ab" }, fired);
    }

    [Fact]
    public void ReceiverGoesOnDispatchingAfterAFailingHandler()
    {
        var receiver = new EventReceiver(null);
        var later = new System.Threading.ManualResetEvent(false);
        // The first handler throws, yet the second must still run; the wait is there because the
        // receiver dispatches off the calling thread.
        receiver.Dispatcher.Add(49021, (cmd, parms) => { throw new InvalidOperationException(parms); });
        receiver.Dispatcher.Add(49022, (cmd, parms) => later.Set());
        receiver.OnEvent("$49021 1");
        receiver.OnEvent("$49022 1");
        Assert.True(later.WaitOne(5000));
        receiver.Dispose();
    }

    [Fact]
    public void PanelAnswersTransportRequests()
    {
        var server = new TransportServer(null);
        try
        {
            // "7000" gets "99999 !", and "55010 abc" is answered with its code alone; "12345
            // hello" comes back whole.
            Assert.Equal("99999 !", CallPrivate(typeof(TransportServer), "GetReply", server, "7000"));
            Assert.Equal("55010", CallPrivate(typeof(TransportServer), "GetReply", server, "55010 abc"));
            Assert.Equal("12345 hello", CallPrivate(typeof(TransportServer), "GetReply", server, "12345 hello"));
        }
        finally
        {
            server.Dispose();
        }
    }

    /// <summary>
    /// A minimal Unit holding a name, a type, a motorization and child units, for the filter
    /// parser.
    /// </summary>
    private class FakeUnit : Unit
    {
        private readonly InternalIdBasedList<Unit, TypeId> _children = new InternalIdBasedList<Unit, TypeId>();
        private readonly InternalUnitType _type = new InternalUnitType();

        public FakeUnit(string name, TypeId type, MotorizationType motorization, params Unit[] children)
        {
            Name = name;
            _type.Set(type);
            Motorization = motorization;
            _children.Items.AddRange(children);
        }

        public string Name { get; private set; }
        public MotorizationType Motorization { get; private set; }
        public IdBasedList<Unit, TypeId> ChildUnits { get { return _children; } }
        public UnitType Type { get { return _type; } }
        public BasicControl Control { get { return null; } }
        public IdBasedList<Property, PropertyId> Properties { get { return null; } }
        public void Dispose() { }
    }

    [Fact]
    public void FilterTermsMatchUnitsByTypeAndNameAndCombine()
    {
        var root = new FakeUnit("UPRIGHT 6 B", TypeId.MICROSCOPE, MotorizationType.Motorized,
            new FakeUnit("Nosepiece", TypeId.NOSEPIECE, MotorizationType.Encoded),
            new FakeUnit("Stage", TypeId.STAGE, MotorizationType.Motorized));

        // An empty filter matches. "u:" matches a unit type in the tree, "n:" matches part of the
        // name, "," adds a motorization, "!" negates and ";" combines terms with and.
        Assert.True(FKeyFilterParser.ParseAndMatch("", root));
        Assert.True(FKeyFilterParser.ParseAndMatch("u:nosepiece", root));
        Assert.True(FKeyFilterParser.ParseAndMatch("u:Microscope-Stage", root));
        Assert.False(FKeyFilterParser.ParseAndMatch("u:il-turret", root));
        Assert.True(FKeyFilterParser.ParseAndMatch("u:nosepiece,coded-unit", root));
        Assert.False(FKeyFilterParser.ParseAndMatch("u:nosepiece,motorized-unit", root));
        Assert.True(FKeyFilterParser.ParseAndMatch("n:upright", root));
        Assert.True(FKeyFilterParser.ParseAndMatch("!u:zdrive", root));
        Assert.False(FKeyFilterParser.ParseAndMatch("!!u:zdrive", root));
        Assert.True(FKeyFilterParser.ParseAndMatch("u:stage ; n:UP;", root));
        Assert.False(FKeyFilterParser.ParseAndMatch("u:stage; n:INV", root));
        // A term without ":" or a term that matches no unit gives false, but an unknown unit or
        // key throws FormatException.
        Assert.False(FKeyFilterParser.ParseAndMatch("u=stage", root));
        Assert.False(FKeyFilterParser.ParseAndMatch("m:TL*", root));
        Assert.Throws<FormatException>(() => FKeyFilterParser.ParseAndMatch("u:lens2", root));
        Assert.Throws<FormatException>(() => FKeyFilterParser.ParseAndMatch("max:3", root));
    }
}
