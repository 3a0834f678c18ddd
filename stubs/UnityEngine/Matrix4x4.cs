// Stands in for the Unity engine's Matrix4x4 (not the engine): a transform, used here as GUI.matrix.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;

        public float m10, m11, m12, m13;

        public float m20, m21, m22, m23;

        public float m30, m31, m32, m33;

        public static Matrix4x4 identity
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                m.m00 = m.m11 = m.m22 = m.m33 = 1f;
                return m;
            }
        }

        /// <summary>
        /// Scales by s, then rotates by q, then moves by pos.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
            float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
            float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
            Matrix4x4 m = new Matrix4x4();
            m.m00 = (1f - 2f * (yy + zz)) * s.x;
            m.m01 = 2f * (xy - wz) * s.y;
            m.m02 = 2f * (xz + wy) * s.z;
            m.m03 = pos.x;
            m.m10 = 2f * (xy + wz) * s.x;
            m.m11 = (1f - 2f * (xx + zz)) * s.y;
            m.m12 = 2f * (yz - wx) * s.z;
            m.m13 = pos.y;
            m.m20 = 2f * (xz - wy) * s.x;
            m.m21 = 2f * (yz + wx) * s.y;
            m.m22 = (1f - 2f * (xx + yy)) * s.z;
            m.m23 = pos.z;
            m.m33 = 1f;
            return m;
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            Matrix4x4 r = new Matrix4x4();
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    float sum = 0f;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += a[i, k] * b[k, j];
                    }
                    r[i, j] = sum;
                }
            }
            return r;
        }

        /// <summary>
        /// Row and column are not checked one by one here: each value of row times 4 plus column
        /// from 0 to 14 picks that element, and any other value reads or writes m33. Unity throws
        /// IndexOutOfRangeException for an index outside the matrix.
        /// </summary>
        public float this[int row, int column]
        {
            get
            {
                switch (row * 4 + column)
                {
                    case 0: return this.m00;
                    case 1: return this.m01;
                    case 2: return this.m02;
                    case 3: return this.m03;
                    case 4: return this.m10;
                    case 5: return this.m11;
                    case 6: return this.m12;
                    case 7: return this.m13;
                    case 8: return this.m20;
                    case 9: return this.m21;
                    case 10: return this.m22;
                    case 11: return this.m23;
                    case 12: return this.m30;
                    case 13: return this.m31;
                    case 14: return this.m32;
                    default: return this.m33;
                }
            }
            set
            {
                switch (row * 4 + column)
                {
                    case 0: this.m00 = value; break;
                    case 1: this.m01 = value; break;
                    case 2: this.m02 = value; break;
                    case 3: this.m03 = value; break;
                    case 4: this.m10 = value; break;
                    case 5: this.m11 = value; break;
                    case 6: this.m12 = value; break;
                    case 7: this.m13 = value; break;
                    case 8: this.m20 = value; break;
                    case 9: this.m21 = value; break;
                    case 10: this.m22 = value; break;
                    case 11: this.m23 = value; break;
                    case 12: this.m30 = value; break;
                    case 13: this.m31 = value; break;
                    case 14: this.m32 = value; break;
                    default: this.m33 = value; break;
                }
            }
        }

        public Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return new Vector3(
                this.m00 * p.x + this.m01 * p.y + this.m02 * p.z + this.m03,
                this.m10 * p.x + this.m11 * p.y + this.m12 * p.z + this.m13,
                this.m20 * p.x + this.m21 * p.y + this.m22 * p.z + this.m23);
        }
    }
}
