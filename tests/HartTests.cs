/*
 * Checks how EngineeringUnitManager turns a unit code, with or without a classification code, into
 * unit text, and how ProcessVariable formats its value with that unit.
 */
using IXRORA.HART;
using Xunit;

namespace IXRORA.Tests
{
    public class HartTests
    {
        [Fact]
        public void UnitLookupUsesTheClassificationWhenGiven()
        {
            // 0x20 gives °C both inside classification 0x40 and by its code alone.
            Assert.Equal("°C", EngineeringUnitManager.GetEngineeringUnitDescription(0x20, 0x40));
            Assert.Equal("°C", EngineeringUnitManager.GetEngineeringUnitDescription(0x20));
            // 0xAA means something only inside a classification.
            Assert.Equal("mega ohms", EngineeringUnitManager.GetEngineeringUnitDescription(0xAA, 0x55));
            Assert.Equal("parts per thousand", EngineeringUnitManager.GetEngineeringUnitDescription(0xAA, 0x5A));
            // Without a classification, 0xAA gives "?", as any miss does.
            Assert.Equal("?", EngineeringUnitManager.GetEngineeringUnitDescription(0xAA));
        }

        [Fact]
        public void UnitLookupMissesGiveQuestionMark()
        {
            // A unit of another classification, an unknown classification, an empty one.
            Assert.Equal("?", EngineeringUnitManager.GetEngineeringUnitDescription(0x20, 0x41));
            Assert.Equal("?", EngineeringUnitManager.GetEngineeringUnitDescription(0x20, 0x5B));
            Assert.Equal("?", EngineeringUnitManager.GetEngineeringUnitDescription(0x20, 0x4C));
            Assert.Equal("?", EngineeringUnitManager.GetEngineeringUnitDescription(0xFF));
        }

        [Fact]
        public void ProcessVariableFormatsValueWithUnit()
        {
            // The "-" argument is returned only when there is no value, so here the value and its
            // unit are shown.
            var pv = new ProcessVariable { Value = 12.5f, UnitCode = 0x20, ClassificationCode = 0x40 };
            Assert.Equal("12.5 (°C)", pv.GetFormmatedValue("-"));

            // Without a classification the unit is looked up by its code alone.
            pv.ClassificationCode = null;
            pv.UnitCode = 0x07;
            pv.Value = 3f;
            Assert.Equal("3 (bars)", pv.GetFormmatedValue());
        }

        [Fact]
        public void ProcessVariableWithoutValueOrUnit()
        {
            var pv = new ProcessVariable { UnitCode = 0x20 };
            // With no value, the call without an argument gives null, and the call with a
            // placeholder returns it as given.
            Assert.Null(pv.GetFormmatedValue());
            Assert.Equal("-", pv.GetFormmatedValue("-"));

            // A classification without a unit code gives "?" for the unit, and the value is still
            // printed.
            pv = new ProcessVariable { Value = 3f, ClassificationCode = 0x40 };
            Assert.Equal("?", pv.GetEngineeringUnit());
            Assert.Equal("3 (?)", pv.GetFormmatedValue("-"));
        }
    }
}
