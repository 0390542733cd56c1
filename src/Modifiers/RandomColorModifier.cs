/*
 * Converts a coloured bubble into a dice bubble whose colour changes when hit. ModifyBubbleData
 * moves one count from the original colour type to Dice and appends the original colour to the
 * data string, which starts as a dice configuration index. ModifyGameObject splits that string to
 * give the RandomOnHitColorChanger its starting colour and colour list. ModifyEditorObject parses
 * the data as a bare index to label the bubble, and shows a dice sprite unless a Random modifier
 * is also present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using UnityEngine;

namespace Modifiers
{
    [BubbleModifier( BubbleModifierType.RandomColorCycle )]
    public sealed class RandomColorModifier : BubbleModifier
    {
        private const int INITIAL_COLOR = 1;
        private const int CONFIGURATION_INDEX = 0;
        private const string SPRITE_PATH = "Textures/Modifiers/EditorDice/";

        private Dictionary<BubbleType, Sprite> sprites;

        /// <summary>
        /// Only these six types can be converted: the indexer in ModifyBubbleData throws
        /// KeyNotFoundException for any other type, and these keys also decide which dice sprites
        /// are loaded.
        /// </summary>
        private Dictionary<BubbleType, BubbleColor> colorMap = new Dictionary<BubbleType, BubbleColor>
        {
            { BubbleType.Blue, BubbleColor.Blue },
            { BubbleType.Red, BubbleColor.Red },
            { BubbleType.Yellow, BubbleColor.Yellow },
            { BubbleType.Green, BubbleColor.Green },
            { BubbleType.Purple, BubbleColor.Purple },
            { BubbleType.Pink, BubbleColor.Pink }
        };

        public override BubbleModifierType ModifierType
        {
            get
            {
                return BubbleModifierType.RandomColorCycle;
            }
        }

        protected override void ModifyBubbleData( BubbleData bubbleData, BubbleData.ModifierData data )
        {
            // Uses the indexer, so the original type must already have a count entry or this
            // throws.
            Configuration.Counts[bubbleData.Type]--;

            // Example: data "2" on a Red bubble becomes "2,Red", the index at position 0 and the
            // colour name at position 1.
            data.data = data.data + "," + colorMap[bubbleData.Type];
            bubbleData.Type = BubbleType.Dice;

            // Dice may have no count entry yet, so one is created at zero before being
            // incremented.
            if ( !Configuration.Counts.ContainsKey( bubbleData.Type ) )
            {
                Configuration.Counts.Add( bubbleData.Type, 0 );
            }

            Configuration.Counts[bubbleData.Type]++;
        }

        protected override void ModifyGameObject( GameObject target, BubbleData.ModifierData data, BubbleData bubbleData )
        {
            var colorChanger = target.GetComponent<RandomOnHitColorChanger>();

            if ( colorChanger != null )
            {
                // Expects the "index,colour" form built by ModifyBubbleData; with fewer than two
                // parts, reading position 1 throws.
                var modifierData = data.data.Split( ',' );

                colorChanger.SetInitialColor( EnumExtensions.Parse<BubbleColor>( modifierData[INITIAL_COLOR] ) );
                // The first part selects one of the configured dice colour lists.
                var colors = Configuration.Dice[int.Parse( modifierData[CONFIGURATION_INDEX] )];
                colorChanger.SetColorList( colors );
            }
        }

        protected override void ModifyEditorObject( GameObject target, BubbleData.ModifierData data, BubbleData bubbleData )
        {
            // Labels are one-based: data "0" shows D1.
            AddTextToBubble( target, string.Format( "D{0}", int.Parse( data.data ) + 1 ) );

            // The dice sprite is set only when no Random modifier is on the bubble.
            if ( bubbleData.modifiers.All( m => m.type != BubbleModifierType.Random ) )
            {
                Sprite editorSprite;
                // Loaded on first use and cached for later calls.
                sprites = sprites ?? LoadSprites();

                // Types without their own sprite, such as Dice, fall back to the colourless one.
                if ( !sprites.TryGetValue( bubbleData.Type, out editorSprite ) )
                {
					editorSprite = sprites[BubbleType.Colorless];
                }

                SetEditorSprite( target, editorSprite, false );
            }
        }

        /// <summary>
        /// One dice sprite per colour type, and the colourless one, named after the bubble type.
        /// </summary>
        private Dictionary<BubbleType, Sprite> LoadSprites()
        {
            return colorMap.Keys.Concat( new[] { BubbleType.Colorless } )
                .ToDictionary( type => type, type => GlobalState.AssetService.LoadAsset<Sprite>( SPRITE_PATH + type ) );
        }
    }
}
