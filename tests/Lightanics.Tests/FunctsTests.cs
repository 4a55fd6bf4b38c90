/*
 * Checks lightani's Functs helpers: hexConverter returns four bytes in text order from a
 * '#'-prefixed string, and hexConverterRgb returns three bytes with or without '#' and in either
 * letter case. isTextNumber accepts a decimal point, isTextHex rejects non-hex letters and spaces,
 * and getActNumber reads the number after "act".
 */
using lightani;
using Xunit;

namespace Lightanics.Tests
{
    public class FunctsTests
    {
        [Fact]
        public void Functs_converts_colours_checks_text_and_reads_actuator_names()
        {
            Functs fun = new Functs();

            Assert.Equal(new byte[] { 0x80, 0xFF, 0x00, 0x3C }, fun.hexConverter("#80FF003C"));
            Assert.Equal(new byte[] { 0xFF, 0x00, 0x3C }, fun.hexConverterRgb("FF003C"));
            Assert.Equal(new byte[] { 0xFF, 0x00, 0x3C }, fun.hexConverterRgb("ff003c"));
            Assert.Equal(new byte[] { 0xFF, 0x00, 0x3C }, fun.hexConverterRgb("#FF003C"));
            Assert.True(fun.isTextNumber("12.5"));
            Assert.False(fun.isTextNumber("1a"));
            Assert.True(fun.isTextHex("0aF9"));
            Assert.False(fun.isTextHex("0G"));
            Assert.False(fun.isTextHex("AB CD"));
            Assert.Equal(7, fun.getActNumber("act7"));
        }
    }
}
