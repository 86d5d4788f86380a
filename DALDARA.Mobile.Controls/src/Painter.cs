/*
 * Shares one Pen per colour and width, and one SolidBrush per colour, across all painting code in
 * static dictionaries. Each object is created on first request and reused afterwards, so callers
 * must not dispose what they get back, because later calls would return the same object. PenKey
 * gives the pen dictionary value equality on colour and width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DALDARA.Mobile.Controls {
    internal static class Painter {
        private static Dictionary<PenKey, Pen> s_penDictionary = new Dictionary<PenKey, Pen>();
        private static Dictionary<Color, SolidBrush> s_solidBrushDictionary = new Dictionary<Color, SolidBrush>();

        public static Pen GetPen(Color color) {
            return GetPen(color, 1);
        }

        public static Pen GetPen(Color color, float width) {
            PenKey penKey = new PenKey(color, width);
            // A missing key is added before the lookup, so the indexer below always finds an
            // entry.
            if (!s_penDictionary.ContainsKey(penKey)) {
                s_penDictionary.Add(penKey, new Pen(color, width));
            }

            return s_penDictionary[penKey];
        }

        public static SolidBrush GetSolidBrush(Color color) {
            if (!s_solidBrushDictionary.ContainsKey(color)) {
                s_solidBrushDictionary.Add(color, new SolidBrush(color));
            }
            return s_solidBrushDictionary[color];
        }

        /// <summary>
        /// A value key whose overridden Equals and GetHashCode let the dictionary match pens by
        /// colour and width together; the hash combines both with XOR.
        /// </summary>
        private struct PenKey {
            private Color m_color;
            private float m_width;

            public PenKey(Color color, float width) {
                m_color = color;
                m_width = width;
            }

            public static bool operator ==(PenKey left, PenKey right) {
                return left.Equals(right);
            }

            public static bool operator !=(PenKey left, PenKey right) {
                return !left.Equals(right);
            }

            public override int GetHashCode() {
                return m_color.GetHashCode() ^ m_width.GetHashCode();
            }

            public override bool Equals(object obj) {
                return (obj is PenKey) && (m_color == ((PenKey)obj).m_color && m_width == ((PenKey)obj).m_width);
            }
        }
    }
}
