/*
 * Tests the entities wrapper that the opened editor builds over an ECU configuration and its RTE
 * module. The tests cover the candidate test points proposed per port element or inter-runnable
 * variable, adding points, adding, mapping, unmapping and deleting services, direction checks, the
 * Dap module, the intervention flag and the rename rules. Most tests change the opened editor's
 * wrapper, then build a second wrapper with Reopen to check what reached the configuration, not
 * just the first wrapper's memory. The helpers find components, port elements and variables by
 * name, and render each candidate as one string so a whole candidate list is compared in one
 * assertion.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;
using Xunit;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Tests
{
    /// <summary>
    /// The editor's data on the host's model and the RTE module configuration (points, services,
    /// mapping, the Enabled switch, the Dap module and the name rules), through the entities
    /// wrapper of the opened editor; "reopened" is a new wrapper built by the editor part as a
    /// refresh or reopen builds it.
    /// </summary>
    public class WrapperTests
    {
        private static TestPointMappingEditorPart Part(EditorHost host)
        {
            // Casts the service the host provides for ITestPointMappingEditor to the editor part,
            // which exposes the RTE generation controller and the plugin manager read below.
            return (TestPointMappingEditorPart)host.Host.GetService<ITestPointMappingEditor>();
        }

        private static TestPointMappingEntitiesWrapper Reopen(EditorHost host, string configuration = "Cfg")
        {
            // Builds a fresh wrapper and loads it from the configuration, so it sees only what was
            // written to the model, never state held in the editor's own wrapper.
            var wrapper = new TestPointMappingEntitiesWrapper(Part(host), host.Configuration(configuration));
            wrapper.UpdateFromMappingEntities();
            return wrapper;
        }

        private static AtomicSoftwareComponentValue Swc(TestPointMappingEntitiesWrapper wrapper, string name)
        {
            // Single throws if no component, or more than one, of the configuration has that name,
            // so a wrong name fails the test at once.
            return wrapper.EcuConfiguration.GetAllAtomicSoftwareComponents().Single(c => c.Name == name);
        }

        /// <summary>A data element, event message or operation of a port of a component of the configuration.</summary>
        private static NamedEntity PortElement(TestPointMappingEntitiesWrapper wrapper, string swc, string port, string name)
        {
            // Single requires exactly one port with that name on the component.
            InterfaceValue value = Swc(wrapper, swc).PortValues.Single(p => p.Name == port).InterfaceValue;
            var senderReceiver = value as SenderReceiverInterfaceValue;
            // A sender-receiver interface yields its data elements followed by its event messages.
            // Any other interface is cast to client-server and yields its operations, so a port of
            // a third interface kind throws InvalidCastException.
            IEnumerable<NamedEntity> elements = senderReceiver != null
                ? senderReceiver.DataElementValues.Cast<NamedEntity>().Concat(senderReceiver.EventMessageValues)
                : ((ClientServerInterfaceValue)value).OperationValues;
            return elements.Single(e => e.Name == name);
        }

        private static NamedEntity Variable(TestPointMappingEntitiesWrapper wrapper, string name)
        {
            // Inter-runnable variables are searched only in the Sensor component, across all of
            // its internal behaviours.
            return Swc(wrapper, "Sensor").InternalBehaviours.SelectMany(ib => ib.InterRunnableVariables).Single(v => v.Name == name);
        }

        /// <summary>"name kind ref=access,...": which reference fields hold which access (last name of the path).</summary>
        private static string Describe(TestPointTreeElement candidate)
        {
            IRteInterventionPoint p = candidate.PreTestPoint;
            // The reference fields are listed in a fixed order, so the rendered text always shows
            // them in that order, whatever order they were set in.
            var references = new[]
            {
                new { Field = "read", Value = p.DataReadAccessRef }, new { Field = "write", Value = p.DataWriteAccessRef },
                new { Field = "receive", Value = p.DataReceivePointRef }, new { Field = "send", Value = p.DataSendPointRef },
                new { Field = "readVar", Value = p.ReadVariableRef }, new { Field = "writeVar", Value = p.WriteVariableRef },
                new { Field = "call", Value = p.ServerCallPointRef }, new { Field = "arg", Value = p.OperationArgumentRef },
            };
            // Only set references are kept, each cut to the text after its last '/'. For example,
            // DataReceivePointRef "/Sys/Display/DisplayIb/Show/ReceiveSpeed" gives "ReceiveSpeed
            // VFB_READ receive=ReceiveSpeed". A point with several references joins them with
            // commas, as in "call=CallRead,arg=Id". A value without '/' is kept whole, since
            // LastIndexOf returns -1.
            return candidate.Name + " " + candidate.Kind + " " + string.Join(",", references.Where(r => !string.IsNullOrEmpty(r.Value))
                .Select(r => r.Field + "=" + r.Value.Substring(r.Value.LastIndexOf('/') + 1)));
        }

        private static List<string> Candidates(TestPointMappingEntitiesWrapper wrapper, IBaseElement element)
        {
            List<TestPointTreeElement> candidates = wrapper.GetTestPointInfo(element);
            // Every candidate must refer back to the element it was asked for. Each is then
            // rendered in the order the wrapper returned it.
            Assert.All(candidates, c => Assert.Same(element, c.AssociatedElement));
            return candidates.Select(Describe).ToList();
        }

        /// <summary>Adds the candidate points of an element as the element selection dialog's OK does.</summary>
        private static List<ITestPointWrapper> AddPoints(TestPointMappingEntitiesWrapper wrapper, IBaseElement element)
        {
            // Passes each candidate's PreTestPoint to AddTestPoints and returns the point wrappers
            // it created.
            return wrapper.AddTestPoints(wrapper.GetTestPointInfo(element).Select(c => c.PreTestPoint));
        }

        private static ITestPointWrapper Point(TestPointMappingEntitiesWrapper wrapper, string name)
        {
            // Single requires point names to be unique across the wrapper.
            return wrapper.TestPointWrappers.Single(p => p.Name == name);
        }

        private static IEnumerable<string> Names(IEnumerable<ITestPointWrapper> points)
        {
            return points.Select(p => p.Name);
        }

        [Fact]
        public void DataElementCandidatesFollowTheAccessKinds()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                // Sensor's Speed: each write or send access gives a VFB_WRITE point plus
                // ReadDataStatus points that carry the same reference field. The send access
                // SendSpeed gets three status points and the write access of the same name gets
                // one. Repeated names gain _1, _2, _3 suffixes, so the second point named after
                // SendSpeed becomes SendSpeed_1.
                Assert.Equal(new[]
                {
                    "WriteSpeed VFB_WRITE write=WriteSpeed", "WriteSpeed_Status ReadDataStatus write=WriteSpeed",
                    "SendSpeed VFB_WRITE send=SendSpeed", "SendSpeed_Status ReadDataStatus send=SendSpeed",
                    "SendSpeed_Status_1 ReadDataStatus send=SendSpeed", "SendSpeed_Status_2 ReadDataStatus send=SendSpeed",
                    "SendSpeed_1 VFB_WRITE write=SendSpeed", "SendSpeed_Status_3 ReadDataStatus write=SendSpeed",
                }, Candidates(wrapper, PortElement(wrapper, "Sensor", "Out", "Speed")));

                NamedEntity received = PortElement(wrapper, "Display", "In", "Speed");
                // On the receiving Display side, read and receive accesses give VFB_READ points,
                // each followed by its status points.
                Assert.Equal(new[]
                {
                    "ReadSpeed VFB_READ read=ReadSpeed", "ReadSpeed_Status ReadDataStatus read=ReadSpeed",
                    "ReceiveSpeed VFB_READ receive=ReceiveSpeed", "ReceiveSpeed_Status ReadDataStatus receive=ReceiveSpeed",
                    "ReceiveSpeed_1 VFB_READ read=ReceiveSpeed", "ReceiveSpeed_Status_1 ReadDataStatus read=ReceiveSpeed",
                }, Candidates(wrapper, received));
                // Index 2 is the ReceiveSpeed VFB_READ point. Its receive reference is the full
                // path of system, component, behaviour, runnable and access, which Describe
                // shortens to its last part.
                Assert.Equal("/Sys/Display/DisplayIb/Show/ReceiveSpeed", wrapper.GetTestPointInfo(received)[2].PreTestPoint.DataReceivePointRef);

                // Candidates are proposals only: nothing reaches the configuration.
                Assert.Empty(wrapper.RteConfiguration.RteIntervention.RteInterventionPoint);
                // A reopened wrapper lists no points either, so the model itself is unchanged.
                Assert.Empty(Reopen(host).TestPointWrappers);
            }
        }

        [Fact]
        public void EventMessageCandidatesComeFromTheSelectedBehavioursAccesses()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                // On the sender, the Changed event message's candidates come from the send access;
                // on the receiver they come from the receive access. Each access has one status
                // point.
                Assert.Equal(new[] { "SendChanged VFB_WRITE send=SendChanged", "SendChanged_Status ReadDataStatus send=SendChanged" },
                    Candidates(wrapper, PortElement(wrapper, "Sensor", "Out", "Changed")));
                Assert.Equal(new[] { "OnChanged VFB_READ receive=OnChanged", "OnChanged_Status ReadDataStatus receive=OnChanged" },
                    Candidates(wrapper, PortElement(wrapper, "Display", "In", "Changed")));
            }
        }

        [Fact]
        public void OperationCandidatesPerCallAndArgumentDirection()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                // Each server call point gives ReadDataStatus points, named with "<status>", and
                // one point per argument and direction. WriteArgument names wrap the argument as
                // >arg> and ReadArgument names as <arg<. Buffer gets both kinds, Id only write and
                // Value only read. CallRead has two status points, CallReadAsync one.
                Assert.Equal(new[]
                {
                    "CallRead_<status> ReadDataStatus call=CallRead", "CallRead_<status>_1 ReadDataStatus call=CallRead",
                    "CallRead_>Id> WriteArgument call=CallRead,arg=Id", "CallRead_<Value< ReadArgument call=CallRead,arg=Value",
                    "CallRead_>Buffer> WriteArgument call=CallRead,arg=Buffer", "CallRead_<Buffer< ReadArgument call=CallRead,arg=Buffer",
                    "CallReadAsync_<status> ReadDataStatus call=CallReadAsync",
                    "CallReadAsync_>Id> WriteArgument call=CallReadAsync,arg=Id", "CallReadAsync_<Value< ReadArgument call=CallReadAsync,arg=Value",
                    "CallReadAsync_>Buffer> WriteArgument call=CallReadAsync,arg=Buffer", "CallReadAsync_<Buffer< ReadArgument call=CallReadAsync,arg=Buffer",
                }, Candidates(wrapper, PortElement(wrapper, "Sensor", "Cal", "Read")));
            }
        }

        [Fact]
        public void InterRunnableVariableCandidatesSplitReadWithWriteAndOtherElementsHaveNone()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                // Raw gives separate write and read points named after its two accesses. For
                // Filtered, the single access UpdateFiltered gives both directions, and the names
                // gain R and W suffixes to stay distinct.
                Assert.Equal(new[] { "WriteRaw VFB_WRITE writeVar=WriteRaw", "ReadRaw VFB_READ readVar=ReadRaw" }, Candidates(wrapper, Variable(wrapper, "Raw")));
                Assert.Equal(new[] { "UpdateFilteredR VFB_READ readVar=UpdateFiltered", "UpdateFilteredW VFB_WRITE writeVar=UpdateFiltered" },
                    Candidates(wrapper, Variable(wrapper, "Filtered")));

                // A port itself has no candidates and gives an empty list, while null gives null
                // rather than an empty list.
                Assert.Empty(wrapper.GetTestPointInfo(Swc(wrapper, "Sensor").PortValues[0]));
                Assert.Null(wrapper.GetTestPointInfo(null));
            }
        }

        [Fact]
        public void AddedPointsAreListedByANewWrapperWithTheirElementPortAndSwc()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                List<ITestPointWrapper> added = AddPoints(wrapper, PortElement(wrapper, "Sensor", "Out", "Speed"));
                added.AddRange(AddPoints(wrapper, PortElement(wrapper, "Display", "In", "Changed")));
                added.AddRange(AddPoints(wrapper, PortElement(wrapper, "Sensor", "Cal", "Read")));
                added.AddRange(AddPoints(wrapper, Variable(wrapper, "Raw")));
                // 23 = 8 points for Speed + 2 for Changed + 11 for the Read operation + 2 for Raw.
                Assert.Equal(23, added.Count);
                // The configuration held no points before, so the wrapper's list is exactly the
                // added points, in order.
                Assert.Equal(added, wrapper.TestPointWrappers);

                var reopened = Reopen(host);
                // The reopened wrapper lists the same names in the same order, and none of the
                // points is mapped yet.
                Assert.Equal(Names(added), Names(reopened.TestPointWrappers));
                Assert.All(reopened.TestPointWrappers, p => Assert.False(p.IsMapped));
                // ElementName is "Port: <port>" for data elements and event messages. For
                // operations it adds ", Operation: <operation>", and for variables it is
                // "Variable: <name>". SwcName is the component that owns the access.
                Assert.Equal(new[]
                {
                    "WriteSpeed VFB_WRITE Port: Out Sensor", "SendSpeed VFB_WRITE Port: Out Sensor",
                    "OnChanged_Status ReadDataStatus Port: In Display",
                    "CallRead_>Id> WriteArgument Port: Cal, Operation: Read Sensor", "ReadRaw VFB_READ Variable: Raw Sensor",
                }, new[] { "WriteSpeed", "SendSpeed", "OnChanged_Status", "CallRead_>Id>", "ReadRaw" }.Select(n => Point(reopened, n))
                    .Select(p => string.Join(" ", p.Name, p.TestPointKind, p.ElementName, p.SwcName)));

                ITestPointWrapper writeSpeed = Point(reopened, "WriteSpeed");
                // Element is the access in the model itself: WriteSpeed is the first data access
                // of Sensor's first runnable. Its tooltip is "DataAccessDetail: " followed by the
                // access path.
                Assert.Same(Swc(wrapper, "Sensor").InternalBehaviours[0].Runnables[0].DataAccess[0], writeSpeed.Element);
                Assert.Equal("DataAccessDetail: /Sys/Sensor/SensorIb/Sample/WriteSpeed", writeSpeed.Tooltip);

                // Given another element, a point keeps no reference to the earlier one.
                var sendChanged = Swc(wrapper, "Sensor").InternalBehaviours[0].Runnables[0].DataAccess[1];
                writeSpeed.Element = sendChanged;
                // Setting Element writes through to the model, so a reopened wrapper resolves
                // WriteSpeed to the new access.
                Assert.Same(sendChanged, Point(Reopen(host), "WriteSpeed").Element);

                // The element searcher of the selection dialog lists what it found.
                var searcher = new InterfaceElementSearcher(new XmlDocBuilder()) { GetTestPointInfo = wrapper.GetTestPointInfo };
                // With GetTestPointInfo supplied and an empty prefix, the searcher's entities
                // include both the component and its variable Raw.
                searcher.AppendToList(string.Empty, Swc(wrapper, "Sensor"));
                Assert.Contains(Swc(wrapper, "Sensor"), searcher.Entities);
                Assert.Contains(Variable(wrapper, "Raw"), searcher.Entities);
            }
        }

        [Fact]
        public void AddAndDeleteAServiceDeletingUnmapsItsPoints()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                // The generation controller keeps its calls in Calls, read back below to see what
                // each change triggered.
                var controller = (RteGenerationControllerService)Part(host).RpRteGenerationController;
                ITestServiceWrapper service = wrapper.AddTestService();
                Assert.Equal(Resources.TestServiceDefaultName, service.Name);
                // Adding a service ends with a GenerateRteComponent call.
                Assert.StartsWith("GenerateRteComponent:", controller.Calls.Last());
                List<ITestPointWrapper> points = AddPoints(wrapper, PortElement(wrapper, "Display", "In", "Changed"));
                List<ITestPointWrapper> incompatible;
                // Both of Changed's points are receive-side inputs, so mapping succeeds and
                // returns true.
                Assert.True(wrapper.MapTestPointsToTestService(points, service, out incompatible));

                var reopened = Reopen(host);
                Assert.Equal(new[] { service.Name }, reopened.TestServiceWrappers.Select(s => s.Name));
                Assert.Equal(Names(points), Names(reopened.TestServiceWrappers[0].TestPointWrappers));

                // Deleting the service unmaps its points in the same wrapper and triggers
                // generation again. The last call reports 0 services and 2 points, so the points
                // outlive the service.
                Assert.True(wrapper.DeleteTestService(service));
                Assert.Empty(wrapper.TestServiceWrappers);
                Assert.All(points, p => Assert.False(p.IsMapped));
                Assert.Contains("0 services, 2 points", controller.Calls.Last());

                reopened = Reopen(host);
                Assert.Empty(reopened.TestServiceWrappers);
                // After reopening, the points are still there and still unmapped, so the deletion
                // reached the model.
                Assert.Equal(Names(points), Names(reopened.TestPointWrappers));
                Assert.All(reopened.TestPointWrappers, p => Assert.False(p.IsMapped));
            }
        }

        [Fact]
        public void MapAtAnIndexMoveUnmapAndDeleteAMappedPoint()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                // Six points: WriteRaw and ReadRaw, UpdateFilteredR and UpdateFilteredW, OnChanged
                // and OnChanged_Status. The two services start empty.
                AddPoints(wrapper, Variable(wrapper, "Raw"));
                AddPoints(wrapper, Variable(wrapper, "Filtered"));
                AddPoints(wrapper, PortElement(wrapper, "Display", "In", "Changed"));
                ITestServiceWrapper first = wrapper.AddTestService();
                ITestServiceWrapper second = wrapper.AddTestService();
                List<ITestPointWrapper> incompatible;

                // Without an index the points are appended.
                Assert.True(wrapper.MapTestPointsToTestService(new[] { Point(wrapper, "ReadRaw"), Point(wrapper, "OnChanged") }, first, out incompatible));
                // With index 1, the two new points go in at position 1 in the given order, giving
                // ReadRaw, UpdateFilteredR, OnChanged_Status, OnChanged.
                Assert.True(wrapper.MapTestPointsToTestService(new[] { Point(wrapper, "UpdateFilteredR"), Point(wrapper, "OnChanged_Status") }, first, out incompatible, 1));
                Assert.Equal(new[] { "ReadRaw", "UpdateFilteredR", "OnChanged_Status", "OnChanged" }, Names(first.TestPointWrappers));
                Assert.Equal(first.Name, Point(wrapper, "OnChanged").TestServiceName);
                Assert.Equal(new[] { "ReadRaw", "UpdateFilteredR", "OnChanged_Status", "OnChanged" }, Names(Reopen(host).TestServiceWrappers[0].TestPointWrappers));

                // UnmapTestPoint clears the point's service name to empty, not null.
                Assert.True(first.UnmapTestPoint(Point(wrapper, "OnChanged")));
                Assert.False(Point(wrapper, "OnChanged").IsMapped);
                Assert.Equal(string.Empty, Point(wrapper, "OnChanged").TestServiceName);
                // Mapping ReadRaw, which is already in first, to second moves it: first loses it
                // without an explicit unmap.
                Assert.True(wrapper.MapTestPointsToTestService(new[] { Point(wrapper, "ReadRaw") }, second, out incompatible));
                Assert.Equal(new[] { "UpdateFilteredR", "OnChanged_Status" }, Names(first.TestPointWrappers));

                var reopened = Reopen(host);
                Assert.Equal(new[] { "UpdateFilteredR", "OnChanged_Status" }, Names(reopened.TestServiceWrappers[0].TestPointWrappers));
                Assert.Equal(new[] { "ReadRaw" }, Names(reopened.TestServiceWrappers[1].TestPointWrappers));
                // In a reopened wrapper, a mapped point refers back to the very service wrapper
                // that lists it.
                Assert.Same(reopened.TestServiceWrappers[1], Point(reopened, "ReadRaw").TestServiceWrapper);
                Assert.False(Point(reopened, "OnChanged").IsMapped);

                // Deleting a mapped point also removes it from its service.
                Assert.True(wrapper.DeleteTestPoint(Point(wrapper, "UpdateFilteredR")));
                Assert.Equal(new[] { "OnChanged_Status" }, Names(first.TestPointWrappers));
                reopened = Reopen(host);
                Assert.Equal(new[] { "OnChanged_Status" }, Names(reopened.TestServiceWrappers[0].TestPointWrappers));
                // Five points remain, and their names are sorted before the comparison.
                Assert.Equal(new[] { "OnChanged", "OnChanged_Status", "ReadRaw", "UpdateFilteredW", "WriteRaw" }, Names(reopened.TestPointWrappers).OrderBy(n => n));
            }
        }

        [Fact]
        public void MixingInputAndOutputPointsIsRefusedForThoseAndListsThem()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                AddPoints(wrapper, Variable(wrapper, "Raw"));
                AddPoints(wrapper, Variable(wrapper, "Filtered"));
                ITestServiceWrapper service = wrapper.AddTestService();
                List<ITestPointWrapper> incompatible;

                // Read accesses are inputs, write accesses outputs; the first of them sets the direction.
                Assert.False(wrapper.MapTestPointsToTestService(
                    new[] { Point(wrapper, "ReadRaw"), Point(wrapper, "WriteRaw"), Point(wrapper, "UpdateFilteredR") }, service, out incompatible));
                // WriteRaw conflicts with ReadRaw's input direction and is returned in
                // incompatible. The compatible points are still mapped, so the call returns false
                // and still changes the service.
                Assert.Equal(new[] { "WriteRaw" }, Names(incompatible));
                Assert.Equal(new[] { "ReadRaw", "UpdateFilteredR" }, Names(service.TestPointWrappers));
                // The refused point stays unmapped.
                Assert.False(Point(wrapper, "WriteRaw").IsMapped);

                // Against the points the service already has.
                Assert.False(wrapper.MapTestPointsToTestService(new[] { Point(wrapper, "WriteRaw") }, service, out incompatible));
                Assert.Equal(new[] { "WriteRaw" }, Names(incompatible));
                // A new empty service has no direction yet, so it accepts WriteRaw.
                Assert.True(wrapper.MapTestPointsToTestService(new[] { Point(wrapper, "WriteRaw") }, wrapper.AddTestService(), out incompatible));

                // A service that another tool left mixed: its point of the other kind is listed, the new one is mapped.
                AddPoints(wrapper, PortElement(wrapper, "Display", "In", "Changed"));
                // ExportFromOutside edits the RTE module configuration directly. Here it turns
                // UpdateFilteredR into a write point inside the service that holds ReadRaw as an
                // input.
                EditorHost.ExportFromOutside(wrapper.RteModuleConfiguration, rte =>
                    rte.RteIntervention.RteInterventionPoint.Single(p => p.GetName() == "UpdateFilteredR").RteInterventionPointKind = EnumRteInterventionPointKind.VFB_WRITE);
                var reopened = Reopen(host);
                // The direction still comes from the first point, ReadRaw, an input. So OnChanged
                // is mapped, while the UpdateFilteredR already there is reported and left in
                // place.
                Assert.False(reopened.MapTestPointsToTestService(new[] { Point(reopened, "OnChanged") }, reopened.TestServiceWrappers[0], out incompatible));
                Assert.Equal(new[] { "UpdateFilteredR" }, Names(incompatible));
                Assert.Equal(new[] { "ReadRaw", "UpdateFilteredR", "OnChanged" }, Names(reopened.TestServiceWrappers[0].TestPointWrappers));

                // An empty list maps nothing and returns false, leaving incompatible null rather
                // than an empty list.
                Assert.False(wrapper.MapTestPointsToTestService(new ITestPointWrapper[0], service, out incompatible));
                Assert.Null(incompatible);
            }
        }

        [Fact]
        public void CustomInputOrOutputAddsTheDapModuleOnce()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                var modules = wrapper.EcuConfiguration.Modules;
                ITestServiceWrapper service = wrapper.AddTestService();
                // A PassThrough input does not add the Dap module.
                service.ServiceInputType = EnumRteInterventionServiceInput.PassThrough.ToString();
                Assert.DoesNotContain(modules, m => m.DefinitionReference.EndsWith("/Dap"));

                // CUSTOM_IN adds one module configuration whose definition reference ends in /Dap
                // and whose definition file is the editor's default Dap definition.
                service.ServiceInputType = EnumRteInterventionServiceInput.CUSTOM_IN.ToString();
                var dap = Assert.Single(modules, m => m.DefinitionReference.EndsWith("/Dap"));
                Assert.Equal("/torneTec/Dap", dap.DefinitionReference);
                Assert.Equal("TestPointMappingEditorDefaultDap.def", dap.DefinitionFilename);

                // CUSTOM_OUT on the same service does not add a second Dap module. Both types
                // persist as their enum names.
                service.ServiceOutputType = EnumRteInterventionServiceOutput.CUSTOM_OUT.ToString();
                var reopened = Reopen(host);
                Assert.Equal("CUSTOM_IN", reopened.TestServiceWrappers.Single().ServiceInputType);
                Assert.Equal("CUSTOM_OUT", reopened.TestServiceWrappers.Single().ServiceOutputType);
                Assert.Single(modules, m => m.DefinitionReference.EndsWith("/Dap"));
            }
        }

        [Fact]
        public void InterventionFlagIsExportedOnlyWhenItChanges()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                var module = wrapper.RteModuleConfiguration;
                // The module's LastModifiedUtcTime moves only when the module is exported, so it
                // shows whether a change was written.
                var before = module.LastModifiedUtcTime;
                Assert.False(wrapper.RteInterventionEnabled);

                wrapper.RteInterventionEnabled = true;
                // Changing the flag exports the module and moves the time forward, and a reopened
                // wrapper reads the new value.
                Assert.True(module.LastModifiedUtcTime > before);
                Assert.True(Reopen(host).RteInterventionEnabled);

                var exported = module.LastModifiedUtcTime;
                // Setting the same value again exports nothing, so the time stays.
                wrapper.RteInterventionEnabled = true;
                Assert.Equal(exported, module.LastModifiedUtcTime);

                wrapper.RteInterventionEnabled = false;
                // Clearing the flag persists as well.
                Assert.False(Reopen(host).RteInterventionEnabled);
            }
        }

        [Fact]
        public void RenamesToAnInvalidOrUsedNameAreRefused()
        {
            using (var host = new EditorHost())
            {
                var wrapper = host.Open().EntitiesWrapper;
                ITestServiceWrapper service = wrapper.AddTestService();
                ITestServiceWrapper other = wrapper.AddTestService();
                AddPoints(wrapper, Variable(wrapper, "Raw"));
                ITestPointWrapper point = Point(wrapper, "WriteRaw");
                List<ITestPointWrapper> incompatible;
                wrapper.MapTestPointsToTestService(new[] { point }, service, out incompatible);
                // Warnings from the setup are cleared, so only the rename warnings are counted.
                host.Displayed.Clear();

                // "Brake" is accepted. Then other to "Brake" is a used name and service to
                // "1Brake" has an invalid first character. The point to "ReadRaw" is taken by
                // another point, and "Raw-In" has an invalid character. Each refused rename keeps
                // the old name and shows one warning, in this order.
                service.Name = "Brake";
                string otherName = other.Name;
                other.Name = "Brake";
                service.Name = "1Brake";
                point.Name = "ReadRaw";
                point.Name = "Raw-In";
                Assert.Equal(new[] { typeof(WarningIdentifierAlreadyExists), typeof(WarningNoValidIdentifier),
                    typeof(WarningIdentifierAlreadyExists), typeof(WarningNoValidIdentifier) }, host.Displayed.Select(m => m.GetType()));
                Assert.Equal(otherName, other.Name);
                Assert.Equal("Brake", service.Name);
                Assert.Equal("WriteRaw", point.Name);

                // A valid point rename persists into its service's point list and shows no
                // warning, keeping the count at four.
                point.Name = "RawIn";
                var reopened = Reopen(host);
                Assert.Equal(new[] { "Brake", otherName }, reopened.TestServiceWrappers.Select(s => s.Name));
                Assert.Equal(new[] { "RawIn" }, Names(reopened.TestServiceWrappers[0].TestPointWrappers));
                Assert.Equal(4, host.Displayed.Count);
            }
        }

        [Fact]
        public void ConfigurationWithoutRteModuleHasNoRteConfigurationAndAnotherRteIsNotListed()
        {
            using (var host = new EditorHost())
            {
                TestPointMappingEditorPart part = Part(host);
                var plugins = (BswPluginManagerService)part.RpBswPluginManager;
                // Built directly with Reopen, without opening an editor window.
                var wrapper = Reopen(host, "NoRte");
                Assert.Null(wrapper.RteModuleConfiguration);
                Assert.Null(wrapper.RteConfiguration);
                Assert.False(wrapper.RteInterventionEnabled);
                // Without an RTE module, each add operation returns null, and the plugin manager
                // gets no call naming this configuration.
                Assert.Null(wrapper.AddTestService());
                Assert.Null(wrapper.AddTestPoints(new IRteInterventionPoint[0]));
                Assert.Null(wrapper.AddEnableSignal());
                Assert.DoesNotContain(plugins.Calls, c => c.Contains("NoRte"));

                // Adding a module with another definition reference gives an RTE configuration.
                // The wrapper's IsTornetecRteConfiguration flag is false for it, and the plugin
                // manager is called with that reference.
                host.Configuration("NoRte").AddNewModuleConfiguration("/Other/Rte");
                wrapper = Reopen(host, "NoRte");
                Assert.NotNull(wrapper.RteConfiguration);
                Assert.False(wrapper.IsTornetecRteConfiguration);
                Assert.Contains(plugins.Calls, c => c.Contains("/Other/Rte"));
                // AddTestService still returns a service, yet a reopened wrapper lists none, and
                // the generation controller gets no call for this module.
                Assert.NotNull(wrapper.AddTestService());
                Assert.Empty(Reopen(host, "NoRte").TestServiceWrappers);
                Assert.DoesNotContain(((RteGenerationControllerService)part.RpRteGenerationController).Calls, c => c.Contains("/Other/Rte"));
            }
        }
    }
}
