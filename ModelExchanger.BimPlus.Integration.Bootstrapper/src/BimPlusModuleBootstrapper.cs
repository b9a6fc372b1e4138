/*
 * Sets up a SimpleInjector container for the BimPlus module. Convention scanning over four
 * assemblies registers most services, and manual registrations add lifestyles, decorator chains
 * and collections, including for the interfaces kept out of that scan. The analysis data model's
 * registrations go into the same container. AutoMapper is built from the profiles in the
 * conversion assembly and resolves its services through the container. The constructor taking a
 * configuration calls Initialize itself; the parameterless one does not.
 */
using AutoMapper;
using GarveNor.FluentConfiguration;
using GarveNor.IOC;
using GarveNor.IOC.Patterns;
using ModelExchanger.AnalysisDataModel.Integration.Bootstrapper;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Contracts.Tools;
using ModelExchanger.BimPlus.Client.Implementation;
using ModelExchanger.BimPlus.Client.Implementation.GeometryImport;
using ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob;
using ModelExchanger.BimPlus.Client.Implementation.Tools;
using ModelExchanger.BimPlus.Conversion.Implementation;
using ModelExchanger.BimPlus.Conversion.Implementation.Results;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Implementation;
using ModelExchanger.BimPlus.DataAccess.Implementation.Configurations;
using ModelExchanger.BimPlus.DataAccess.Implementation.Geometries;
using ModelExchanger.BimPlus.DataAccess.Implementation.Writers;
using ModelExchanger.BimPlus.Drawings.Implementation.Mesh;
using ModelExchanger.BimPlus.Drawings.Implementation;
using ModelExchanger.BimPlus.WebViewer.Contracts;
using ModelExchanger.BimPlus.WebViewer.Implementation.Geometry;
using ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator;
using ModelExchanger.BimPlus.WebViewer.Implementation;
using SimpleInjector;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles;
using ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements;

namespace ModelExchanger.BimPlus.Integration.Bootstrapper;


/// <summary>
/// Class to set up Dependency Injection for the module "ModelExchanger.BimPlus.Integration.Bootstrapper"
/// </summary>
public sealed class BimPlusModuleBootstrapper : BootstrapperAbstract
{
    /// <summary>
    /// Null when built with the parameterless constructor; only NativeGeometryDLLPath is ever read
    /// from it.
    /// </summary>
    private readonly IBimPlusModuleConfiguration configuration;

    public BimPlusModuleBootstrapper() : base(false)
    {
        this.configuration = null;
    }

    public BimPlusModuleBootstrapper(IBimPlusModuleConfiguration configuration) : base(true)
    {
        this.configuration = configuration;
        Initialize();
    }

    #region Overrides
    protected override void SetupPostDependencyInjection()
    {
        AnalysisDataModelRegistrations.SetupPostDependencyInjection();
        // With no configuration the null-conditional passes a null path instead of throwing.
        NativeMethods.SetDLLPath(configuration?.NativeGeometryDLLPath);
    }

    protected override void ModuleRegistrationsByConvention()
    {
        // The black list keeps these interfaces out of the scan; IBimPlusScaleManager,
        // IBimPlusObjectConfigurator, IBimPlusObjectConfiguration and IBimPlusObjectGeometry are
        // registered by hand in ModuleManualRegistrations instead.
        IReadOnlyList<RegistrationDTO> registrations = registrationByConvention.GetAllRegistrationsByConvention(
            new[]
            {
                typeof(BimPlusAutoMapperWrapper).Assembly,
                typeof(BimPlusObjectConverter).Assembly,
                typeof(GlobalDrawingParameters).Assembly,
                typeof(WebViewerFormatCreator).Assembly
            },
            blackList: new HashSet<Type>
            {
                typeof(IBimPlusScaleManager),
                typeof(IBimPlusObjectPropertyConfiguration),
                typeof(IBimPlusObjectConfigurator),
                typeof(IObjectConfigurator<IBimPlusObjectConfiguration>),
                typeof(IBimPlusObjectConfiguration),
                typeof(IBimPlusObjectGeometry)
            });

        Register(registrations);

        // The mapper is registered here as a singleton, built from the profile assembly's maps.
        RegisterAutoMapper();
    }

    protected override void ModuleManualRegistrations()
    {
        // Registers every concrete IBimPlusWriter<WriterStyle> found in the writer strategy's
        // assembly as one collection.
        container.Collection.Register<IBimPlusWriter<WriterStyle>>(typeof(BimPlusWriterStrategy).Assembly);

        container.Register<IBimPlusObjectConverter, BimPlusObjectConverter>();
        // Resolving IBimPlusObjectConverter yields the polyeder decorator wrapping the plain
        // converter.
        container.RegisterDecorator<IBimPlusObjectConverter, BimPlusObjectConverterForPolyeder>();

        container.Register<IWebViewerFormatCreator, WebViewerFormatCreator>();
        container.RegisterDecorator<IWebViewerFormatCreator, WebViewerFormatCreatorSetBimPlusIds>();
        container.Register<IBimPlusScaleManager, BimPlusScaleManager>(Lifestyle.Singleton);

        // Each concrete IBimPlusObjectConfiguration in the structural configurations' assembly
        // becomes one singleton collection element.
        container.Collection.Register(typeof(IBimPlusObjectConfiguration), container.GetTypesToRegister(typeof(IBimPlusObjectConfiguration), new[] { Assembly.GetAssembly(typeof(BimPlusStructuralPointConnectionConfiguration)) })
            .Select(t => Lifestyle.Singleton.CreateRegistration(t, container)));

        container.Register<IBimPlusObjectConfigurator, BimPlusObjectConfigurator>(Lifestyle.Singleton);


        // Scoped registrations can only be resolved inside an active scope.
        container.Register<IBimPlusClient, BimPlusClient>(Lifestyle.Scoped);
        container.Register<IBimPlusUrlConstants, BimPlusUrlConstants>(Lifestyle.Scoped);
        // No lifestyle given, so the container's default lifestyle applies here and on the other
        // unqualified registrations.
        container.Register<ICustomTableMapper, CustomTableMapper>();

        container.Register<IBimPlusLoopSplitter, BimPlusLoopSplitter>(Lifestyle.Singleton);

        RegisterSolidTemplateConverters();
        RegisterDecompressionServicesAsCollection();

        RegisterFactoryClasses();

        container.Register<IPolyederToThreeJsService, PolyederToThreeJsService>();
        container.RegisterDecorator<IPolyederToThreeJsService, PolyederToThreeJsTriangulatorService>();

        RegisterMeshBlobConverters();

        container.Register<IFaceTwoDToThreeDConverter, FaceDimensionsConverter>();

        container.Register<IBimPlusResultsConversionService, BimPlusTwoDResultsConversionService>();
        container.RegisterDecorator<IBimPlusResultsConversionService, BimPlusOneDResultsConversionService>();
        // SimpleInjector wraps later decorators around earlier ones, so a call enters ZeroD first,
        // then OneD, then the TwoD service.
        container.RegisterDecorator<IBimPlusResultsConversionService, BimPlusZeroDResultsConversionService>();
        // Collects the concrete IBimPlusObjectGeometry implementations from the assembly of the
        // open generic base.
        container.Collection.Register<IBimPlusObjectGeometry>(typeof(BimPlusObjectGeometryBase<>).Assembly);
    }

    protected override void NonModuleRegistrations()
    {
        Register(AnalysisDataModelRegistrations.GetRegistrationsByConvention(registrationByConvention));
        AnalysisDataModelRegistrations.PerformManualRegistrations(container);
    } 
    #endregion

    #region Private Methods

    private void RegisterFactoryClasses()
    {
        // Singleton factory over the decompression services collection, keyed by BinaryCompress.
        container.Register<IFactoryEnum<BinaryCompress, IDecompressionService>,
            FactoryEnum<BinaryCompress, IDecompressionService>>(Lifestyle.Singleton);

        // Scoped, so each scope gets its own writer factory.
        container
            .Register<IFactoryEnum<WriterStyle, IBimPlusWriter<WriterStyle>>, FactoryEnum<WriterStyle, IBimPlusWriter<WriterStyle>>>(
                Lifestyle.Scoped);
    }

    private void RegisterMeshBlobConverters()
    {
        container.Register<IPolyederExtraction, PolyederExtraction>(Lifestyle.Singleton);
        container.Register<IBimPlusFaceToFaceWithVerticesConverter, BimPlusFaceToFaceWithVerticesConverter>(Lifestyle.Singleton);
        container.Register<IBimPlusPointToVertexConverter, BimPlusPointToVertexConverter>(Lifestyle.Singleton);
    }

    private void RegisterDecompressionServicesAsCollection()
    {
        // Interfaces count as abstract, so IDecompressionService itself is filtered out and only
        // concrete exported types become singleton collection elements.
        container.Collection.Register<IDecompressionService>(typeof(IDecompressionService).Assembly.GetExportedTypes()
            .Where(t => typeof(IDecompressionService).IsAssignableFrom(t) && !t.IsAbstract).Select(
                (t) => Lifestyle.Singleton.CreateRegistration(t, container)).ToArray());
    }

    private void RegisterSolidTemplateConverters()
    {
        container.Register<ISolidTemplateFormatConverter, MeshBlobGeometryConverter>(Lifestyle.Singleton);
    }

    private void RegisterAutoMapper()
    {
        var config = new MapperConfiguration(SetupConfiguration);
        // CreateMapper runs once, on first resolve, and that IMapper is reused from then on.
        container.RegisterSingleton(config.CreateMapper);
    }

    private void SetupConfiguration(IMapperConfigurationExpression settings)
    {
        // Value resolvers and type converters named in the profiles are built by the container, so
        // they can take injected dependencies.
        settings.ConstructServicesUsing((t) => container.GetInstance(t));
        // AutoMapper 10 cannot close the generic LINQ methods of newer .NET (e.g. MaxFloat) over a
        // source's element type and throws while building the maps, so those are left out of
        // member matching.
        settings.ShouldMapMethod = method => !method.IsSpecialName && !(method.IsGenericMethodDefinition && method.DeclaringType == typeof(Enumerable));
        // Loads every profile from the assembly that holds BimPlusMappingProfile.
        settings.AddMaps(Assembly.GetAssembly(typeof(BimPlusMappingProfile)));
        // Destination objects are built through their parameterless constructors rather than by
        // matching source members to constructor parameters.
        settings.DisableConstructorMapping();
    }
    #endregion
}
