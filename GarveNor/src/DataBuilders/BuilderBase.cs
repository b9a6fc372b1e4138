/*
 * Base for fluent model builders: a subclass supplies NamePrefix and CreateModel, callers chain
 * With methods and then call Build. Build raises a counter shared by all builders of the same
 * closed generic type, plus the builder's own ObjectCount that default names use, unless an
 * explicit name was given. Static Setup, Create and QuickCreate start a new TBuilder numbered from
 * that shared counter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace GarveNor.DataBuilders
{
    public abstract class BuilderBase<TModel, TBuilder> where TBuilder : BuilderBase<TModel, TBuilder>, new()
    {
        /// <summary>
        /// Static, so there is one count per closed BuilderBase&lt;TModel, TBuilder&gt;, shared by
        /// every builder of that pair; Setup reads it and Build raises it.
        /// </summary>
        public static int NumberOfObjectsCreated { get; set; }

        private string _name;
        private uint? _color;
        private Guid? id;
        
        private bool _increaseObjectCount = true;

        protected BuilderBase()
        {
            // Seeds from a fresh Guid's hash so each builder gets its own sequence for subclasses
            // to draw on.
            Random = new Random(Guid.NewGuid().GetHashCode());
        }
        
        /// <summary>
        /// Returns as string - the new name of the object concatenated with its index.
        /// </summary>
        protected string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_name))
                {
                    // With no explicit name, e.g. NamePrefix "Node" and ObjectCount 3 give
                    // "Node3".
                    return $"{NamePrefix}{ObjectCount}";
                }

                return _name;
            }
            set => _name = value;
        }

        protected abstract string NamePrefix { get; }

        protected virtual uint DefaultColor
        {
            get { return (uint) Color.Salmon.ToArgb(); }
        }
        
        protected uint? ObjectColor
        {
            get
            {
                if (!_color.HasValue)
                {
                    // Falls back to DefaultColor, so ObjectColor is never null, while FieldColor
                    // below stays null until a color is set.
                    return DefaultColor;
                }
                
                return _color;
            }
        }
        
        protected uint? FieldColor
        {
            get
            {
                return _color;
            }
        }

        protected Guid Id
        {
            // Until WithId is called, every read returns a different new Guid, so read it once per
            // model.
            get => id ?? Guid.NewGuid();
            private set => id = value;
        }

        public virtual TBuilder WithName(string name)
        {
            Name = name;
            
            // An explicit name turns off counting, so Build leaves both counters alone for this
            // builder.
            _increaseObjectCount = false;
            
            return (TBuilder)this;
        }
        
        public TBuilder WithId(Guid id)
        {
            Id = id;
            return (TBuilder)this;
        }
        
        public TBuilder WithColor(Color color)
        {
            _color = (uint)color.ToArgb();
            return (TBuilder)this;
        }
        
        public TBuilder WithColor(string color)
        {
            // Accepts hex with or without '#'; eight digits carry alpha, e.g. "#FFFF0000" parses
            // to -65536, which is opaque red, while six digits leave alpha 0.
            var colorNumber = int.Parse(color.Replace("#", ""), NumberStyles.HexNumber);
            var colorInt = Color.FromArgb(colorNumber);
            
            return WithColor(colorInt);
        }
        
        public int ObjectCount { get; set; }
        
        public TModel Build()
        {
            if (_increaseObjectCount)
            {
                NumberOfObjectsCreated++;
                ObjectCount++;
            }
            
            return CreateModel();
        }

        public virtual IReadOnlyList<TModel> QuickBuild(int number, int startFrom = 1)
        {
            // Starts ObjectCount one below startFrom so counting builds number items from
            // startFrom; the range values only set how many items are built.
            ObjectCount = startFrom - 1;

            return Enumerable.Range(startFrom, number)
                .Select(x => Build())
                .ToArray();
        }

        public static IReadOnlyList<TModel> QuickCreate(int number, int startFrom = 1)
        {
            var results = new List<TModel>(number);

            for (var i = startFrom; i < startFrom + number; i++)
            {
                // Each item comes from a fresh Setup builder, so its number follows the shared
                // counter.
                results.Add(Setup().Build());
            }

            return results;
        }

        public static TModel Create()
        {
            return Setup().Build();
        }
        
        public static TModel CreateWithName(string name)
        {
            return Setup().WithName(name).Build();
        }
        
        public static TBuilder Setup()
        {
            // Example: with the shared counter at 0, ObjectCount starts at 1, and Build raises it
            // to 2 and the counter to 1 before CreateModel runs.
            var instance = new TBuilder {ObjectCount = NumberOfObjectsCreated + 1};

            return instance;
        }
        
        protected abstract TModel CreateModel();

        protected Random Random { get; }
    }
}
