// Draws _Color on the image where every circle condition holds, darker within _Line of the circles' edges.
// _Circle1 to _Circle6 are (x, y, radius, sign) in units of the image's size, centred on it:
// sign 1 keeps the inside of the circle, -1 the outside, 0 (not set) sets no condition.
Shader "Unlit/piece"
{
    Properties
    {
        _Color ("Color", Color) = (1, 1, 1, 1)
        _Color2 ("Color 2", Color) = (1, 1, 1, 1)
        _Color3 ("Color 3", Color) = (1, 1, 1, 1)
        _Line ("Line", Float) = 0
        _Circle1 ("Circle 1", Vector) = (0, 0, 0, 0)
        _Circle2 ("Circle 2", Vector) = (0, 0, 0, 0)
        _Circle3 ("Circle 3", Vector) = (0, 0, 0, 0)
        _Circle4 ("Circle 4", Vector) = (0, 0, 0, 0)
        _Circle5 ("Circle 5", Vector) = (0, 0, 0, 0)
        _Circle6 ("Circle 6", Vector) = (0, 0, 0, 0)
    }
    SubShader
    {
        Tags { "Queue" = "Transparent" "RenderType" = "Transparent" "IgnoreProjector" = "True" }
        Blend SrcAlpha OneMinusSrcAlpha
        ZWrite Off
        Cull Off

        Pass
        {
            CGPROGRAM
            #pragma vertex vert
            #pragma fragment frag
            #include "UnityCG.cginc"

            fixed4 _Color;
            float _Line;
            float4 _Circle1, _Circle2, _Circle3, _Circle4, _Circle5, _Circle6;

            struct v2f
            {
                float4 pos : SV_POSITION;
                float2 uv : TEXCOORD0;
            };

            v2f vert(appdata_base v)
            {
                v2f o;
                o.pos = UnityObjectToClipPos(v.vertex);
                o.uv = v.texcoord.xy - 0.5;
                return o;
            }

            // How far inside the kept side of the circle the point lies: negative where it is cut away.
            float kept(float2 p, float4 c)
            {
                return c.w == 0 ? 1 : c.w * (c.z - length(p - c.xy));
            }

            fixed4 frag(v2f i) : SV_Target
            {
                float d = min(min(kept(i.uv, _Circle1), kept(i.uv, _Circle2)), min(kept(i.uv, _Circle3), kept(i.uv, _Circle4)));
                d = min(d, min(kept(i.uv, _Circle5), kept(i.uv, _Circle6)));
                clip(d);
                fixed4 color = _Color;
                color.rgb *= d < _Line ? 0.5 : 1;
                return color;
            }
            ENDCG
        }
    }
}
