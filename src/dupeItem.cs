/*
 * Simulates the motion and pose of one small object, one frame per call, and leaves its world
 * matrix in transform. The constructor seeds a private Random and rolls the item's physics and
 * animation parameters. It then either places the item at rest on the ground or launches it. The
 * caller picks one update method per item and calls it once per frame: Update, UpdateBittles and
 * UpdateBones bounce, roll and settle the item on a floor; Update3 flies it along its velocity;
 * Update4 and Update5 lift, spin and shrink it. The public move field is the shared state, and its
 * values mean different stages in different update methods.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace fenlafen
{
    class dupeItem
    {
        /// <summary>
        /// Upper limit on the Y scale in Update4 and Update5. The constructor replaces the
        /// initializer with a value from 3.0 to 11.9.
        /// </summary>
        float minchoice = 5f;
        public int delay;
        /// <summary>
        /// Seeded from the constructor's seed, so the same seed and arguments give the same rolled
        /// parameters and launch values.
        /// </summary>
        Random random;

        /// <summary>
        /// Written by Matrix.Decompose when settling starts. rotation0 is the pose at that moment;
        /// scale0 and position0 are only out targets.
        /// </summary>
        Vector3 scale0;
        Quaternion rotation0;         
        /// <summary>
        /// Target rest orientation that settling blends toward. It is rolled in the constructor,
        /// and UpdateBones recomputes it from the terrain normal.
        /// </summary>
        public Quaternion rotation1;         
        Vector3 position0;




        public Matrix myRot;
        public Vector3 mypos;
        /// <summary>
        /// Surface normal used for bounce reflection. It starts with a random tilt of up to about
        /// 0.14 in X and Z against 1 in Y, so the first bounce scatters sideways. Update and
        /// UpdateBittles then reset it to straight up after each contact; UpdateBones refreshes it
        /// from the terrain every step.
        /// </summary>
        public Vector3 normal;
        Vector3 delta;
        float gravity;
        /// <summary>
        /// Gravity used only by Update3, from -0.25 to -0.16 per call.
        /// </summary>
        float grav2;
        public Vector3 origPos;


        public float age;
        public float ageLimit;
        public float standardHeight;
        public Vector3 oldpos;
        float scale;
        /// <summary>
        /// Shape ratio between lying height and standing height. A value of exactly 1 marks a round
        /// item: it keeps rolling while settling and skips the orientation blend.
        /// </summary>
        float ratio;
        /// <summary>
        /// Height of the item's centre above the ground, used for contact tests and for snapping to
        /// the ground.
        /// </summary>
        public float scaler;
        public Vector3 velocity;
        float rotz;
        float rotspeed = 1f;
        float rotx;
        public Matrix transform;
        float bounce;
        float groundHeight;
        /// <summary>
        /// Stage code, read per update method. In the floor methods: 1 or 2 is moving, 0 is at
        /// rest, 3 is shrinking, -1 is fully shrunk, 5 resets the item and 6 lifts it. Update4 and
        /// Update5 use 1 for rising, 2 for shrinking and 0 for done.
        /// </summary>
        public int move;
        /// <summary>
        /// Counts ground contacts. The pit launch presets it to 5.
        /// </summary>
        public int firstHit = 0;
        
        public float reducer = 0.99f;

        /// <summary>
        /// Settling progress from 0 to 1. Once it is above 0, the ground branch runs every call,
        /// whatever the height. It is clamped to exactly 1f, so the equality test against 1f can
        /// match.
        /// </summary>
        float sloper = 0f;
        /// <summary>
        /// The isQuick path builds a resting pose at startpos unless inPit is set. The other path
        /// launches with veloc when mybool is above 0.
        /// </summary>
        public dupeItem(float standardheight, int delay, int seed, float bounce, float scale, float ratio, Vector3 startpos, Vector3 veloc, int mybool, Vector3 orig, bool isQuick, bool inPit)
        {
            age = 0;
            sloper = 0;
            standardHeight = standardheight;

            this.delay = delay;
            this.ratio = ratio;
            this.scale = scale;
            this.bounce = bounce;
            this.origPos = orig;
            this.move = mybool;  
            firstHit = 0;

            random = new Random(seed);

            gravity = -0.61f;

            // Random.Next excludes its upper bound, so this gives -0.25 to -0.16.
            grav2 = random.Next(-25, -15) / 100f;

            normal = new Vector3(random.Next(-100, 100) / 700f, 1f, random.Next(-100, 100) / 700f);
            rotz = random.Next(0, 10000) / 100f;
            rotx = random.Next(-200, 200) / 1000f;
            rotspeed = random.Next(15, 100) / 100f;
            ageLimit = random.Next(120, 290) / 10f;

            reducer = random.Next(720, 950) / 1000f;

            minchoice = random.Next(30, 120) / 10f;

            // Random.Next(1, 100) returns 1 to 99, so values below 50 flip the spin direction 49
            // times in 99.
            if (random.Next(1, 100) < 50) rotspeed *= -1f;

           
            if (isQuick)
            {
                

                velocity = Vector3.Zero;

                if (ratio != 1f)
                {
                    // Random yaw, a flip of 3.14 radians about X (upside down), and a small Z tilt
                    // of at most 0.05.
                    Matrix restRot = Matrix.CreateRotationY(random.Next(-200, 200) / 10f) * Matrix.CreateRotationX(3.14f) * Matrix.CreateRotationZ(random.Next(-10, 10) / 200f);

                    
                    // With about even odds, the rest pose is upright instead of flipped.
                    if (random.Next(1, 100) < 50) restRot = Matrix.CreateRotationY(random.Next(-200, 200) / 10f) * Matrix.CreateRotationX(0) * Matrix.CreateRotationZ(random.Next(-10, 10) / 200f);



                    
                    if (ratio != 1f) myRot = restRot;
                    rotation1 = Quaternion.CreateFromRotationMatrix(restRot);
                    rotation1.Normalize();
                }
                else
                {
                 
                    // A round item gets a fully random orientation, since its resting height does
                    // not depend on its pose.
                    myRot = Matrix.CreateRotationY(random.Next(-200, 200) / 10f) * Matrix.CreateRotationX(random.Next(-200, 200) / 10f) * Matrix.CreateRotationZ(random.Next(-200, 200) / 10f);
                }
                
                // The dot of the rotated up axis with world up measures how upright the item
                // stands. It is 1 or -1 when upright or flipped, and 0 when on its side.
                Vector3 rotatedUp = Vector3.Transform(Vector3.Up, myRot);
                float upDot = Vector3.Dot(rotatedUp, Vector3.Up);

                // Example: ratio 0.5 and scale 1 give 2 - 1*(2 - 1) = 1 when upright and 2 when on
                // its side. With ratio 1 the result is 2*scale for any pose.
                scaler = (2 - Math.Abs(upDot) * (2 - ratio * 2)) * scale;

                mypos = startpos;
                mypos.Y += scaler;

                transform = Matrix.CreateScale(scale) * myRot * Matrix.CreateTranslation(mypos);
                // Pit items are launched at once with a random upward velocity. Because of the
                // early return, oldpos keeps its default value here.
                if (inPit)
                {
                    move = 1;
                    velocity = new Vector3(random.Next(-5, 5), random.Next(5, 9), random.Next(-5, 5));
                    firstHit = 5;
                    return;
                }
            }
            else
            {


                // A move 2 item falls with gravity from -0.6 to -0.301 instead of -0.61.
                if (move == 2) gravity = random.Next(-600, -300) / 1000f;

                Matrix restRot = Matrix.CreateRotationY(random.Next(-200, 200) / 10f) * Matrix.CreateRotationX(3.14f) * Matrix.CreateRotationZ(random.Next(-10, 10) / 200f);


                if (random.Next(1, 100) < 50) restRot = Matrix.CreateRotationY(random.Next(-200, 200) / 10f) * Matrix.CreateRotationX(0) * Matrix.CreateRotationZ(random.Next(-10, 10) / 200f);



                rotation1 = Quaternion.CreateFromRotationMatrix(restRot);
                rotation1.Normalize();

                myRot = Matrix.CreateFromYawPitchRoll(0,0,0);
                

                // Starts the item tumbled by 200 radians about a horizontal axis at right angles
                // to a random XZ direction, so launched items begin in varied poses.
                myRot *= Matrix.CreateFromAxisAngle(Vector3.Cross(Vector3.Normalize(new Vector3(random.Next(10,1000) / 100f, 0, random.Next(10, 1000) / 100f)), Vector3.Up), 200);

                scaler = 0;

                if (move > 0) velocity = veloc;
                else velocity = Vector3.Zero;

                mypos = startpos;
                oldpos = mypos;
            }
        }


        /// <summary>
        /// Waits out delay, then integrates and bounces. When the item settles, move 1 goes to rest
        /// (0) and move 2 goes to shrinking (3).
        /// </summary>
        public void Update(float groundHeight)
        {

            delay--;
            // While delayed, the method returns before rebuilding transform, so transform keeps
            // its last value.
            if (delay > 0) return;

            if (move == 1 || move == 2)
            {
         
                
                mypos.X += velocity.X;
                mypos.Y += velocity.Y;
                mypos.Z += velocity.Z;
                velocity.Y += gravity;
                

                // Horizontal distance moved this step, which drives the rolling rotation below.
                float dist = Vector2.Distance(new Vector2(mypos.X, mypos.Z), new Vector2(oldpos.X, oldpos.Z));

                delta.X = oldpos.X - mypos.X;
                delta.Y = 0;
                delta.Z = oldpos.Z - mypos.Z;
                if (delta.LengthSquared() > 0)
                {
                    // Rolls the item about the horizontal axis at right angles to its motion by
                    // dist / (3 * scale) radians, as a wheel would roll. During the blend, only
                    // round items keep rolling, so the blend's quaternion pose is not overwritten.
                    if (sloper == 0 || ratio == 1f)
                        myRot *= Matrix.CreateFromAxisAngle(Vector3.Cross(Vector3.Normalize(delta), Vector3.Up), dist / (3 * scale));
                }

                // Ground contact: the centre is below its rest height, or settling has already
                // begun.
                if (mypos.Y < scaler + groundHeight || sloper > 0)
                {
                    if (ratio != 1f)
                    {
                        Vector3 rotatedUp = Vector3.Transform(Vector3.Up, myRot);
                        float upDot = Vector3.Dot(rotatedUp, Vector3.Up);

                        scaler = (2 - Math.Abs(upDot) * (2 - ratio * 2)) * scale;

                    }
                    else scaler = 2 * scale;
                    firstHit++;
                    // Fast hits reflect off the normal, keep bounce of the vertical speed and 80%
                    // of the horizontal. Slow hits lose their vertical speed and are damped
                    // horizontally.
                    if (Math.Abs(velocity.Y) > 1f)
                    {
                        velocity = Vector3.Reflect(velocity, normal) * new Vector3(0.8f, bounce, 0.8f);

                    }
                    else
                    {
                        velocity *= new Vector3(0.8f, 0f, 0.8f);
                    }


                    // Settling starts once |vx| + |vz| drops below 1.2. Example: (0.5, y, -0.6)
                    // sums to 1.1, so it starts.
                    if (Math.Abs(velocity.X) + Math.Abs(velocity.Z) < 1.2f || sloper > 0f)
                    {


                       
                        if (sloper < 1f)
                        {
                            if (ratio != 1f)
                            {

                             
                                // The blend's starting pose is captured only on its first step, so
                                // later steps interpolate from a fixed pose.
                                if (sloper == 0f)
                                {

                                    
                                    myRot.Decompose(out scale0, out rotation0, out position0);
                                    rotation0.Normalize();
                                }

                                // At 0.07 per call, the blend reaches 1 on its 15th step, since 15
                                // * 0.07 = 1.05 is clamped to 1.
                                sloper += 0.07f;

                                if (sloper > 1f)
                                {


                                    sloper = 1f;
                                }


                                myRot = Matrix.CreateFromQuaternion(Quaternion.Lerp(rotation0, rotation1, sloper));
                            }
                            else
                            {
                                sloper += 0.1f;
                                if (sloper > 1f)
                                {
                                    sloper = 1f;
                                }

                            }
                        }



                    }

                    // At the end of settling, velocity is zeroed and sloper is reset to 0, so the
                    // blend can run again if the item is launched later.
                    if (sloper == 1f)
                    {
                        velocity = Vector3.Zero;
                        if (move == 1)
                        {
                            move = 0;
                            sloper = 0f;


                        }
                        if (move == 2)
                        {
                            move = 3;
                            sloper = 0f;
                        }
                    }



                    // Snaps the item onto the ground at its pose-dependent height, so it never
                    // rests below the surface.
                    mypos.Y = scaler + groundHeight;





                    normal = Vector3.Up;
                }
                // oldpos records this step's position for the next call's distance and roll axis.
                oldpos.X = mypos.X;
                oldpos.Y = mypos.Y;
                oldpos.Z = mypos.Z;

            }

            if (move == 3)
            {
                // Shrinks by 0.008 per call. From scale 1 this takes about 125 calls before
                // clamping at 0.005 and moving to -1.
                scale -= 0.008f;
                if (scale < 0.005f)
                {
                    scale = 0.005f;
                    move = -1;
                }
            }

            // Stage 5 is a one-call reset to origPos at scale 10 with a 0.18 roll. It falls
            // straight into stage 6 in the same call.
            if (move == 5)
            {
                mypos = origPos;
                scale = 10f;

                myRot = Matrix.CreateFromYawPitchRoll(0, 0, 0.18f);

                move = 6;
            }
            if (move == 6)
            {
                // Rises 2 units per call, capped 150 above origPos, while spinning 0.05 radians
                // per call about Y.
                mypos.Y += 2f;
                if (mypos.Y > origPos.Y + 150f)
                {
                    mypos.Y = (origPos.Y + 150f);
                }
                myRot *= Matrix.CreateRotationY((0.05f));
            }
            // The XNA row-vector order applies scale, then rotation, then translation.
            transform = Matrix.CreateScale(scale) * myRot * Matrix.CreateTranslation(mypos);
        }
        /// <summary>
        /// A simpler floor update. It has no delay, uses a fixed resting height of 2, does not
        /// blend toward a rest pose, and goes straight from settled to shrinking (move 3).
        /// </summary>
        public void UpdateBittles(float groundHeight)
        {

            if (move == 1)
            {
                mypos.X += velocity.X;
                mypos.Y += velocity.Y;
                mypos.Z += velocity.Z;
                velocity.Y += gravity;


                float dist = Vector2.Distance(new Vector2(mypos.X, mypos.Z), new Vector2(oldpos.X, oldpos.Z));

                delta.X = oldpos.X - mypos.X;
                delta.Y = 0;
                delta.Z = oldpos.Z - mypos.Z;
                if (delta.LengthSquared() > 0)
                {
                    if (sloper == 0 || ratio == 1f)
                        myRot *= Matrix.CreateFromAxisAngle(Vector3.Cross(Vector3.Normalize(delta), Vector3.Up), dist / (3 * scale));
                }

                if (mypos.Y < scaler + groundHeight || sloper > 0)
                {
                        scaler = 2;

                    firstHit++;
                    if (Math.Abs(velocity.Y) > 1f)
                    {
                        
                        velocity = Vector3.Reflect(velocity, normal) * new Vector3(0.8f, bounce, 0.8f);

                    }
                    else
                    {
                        velocity *= new Vector3(0.8f, 0f, 0.8f);
                    }


                    if (Math.Abs(velocity.X) + Math.Abs(velocity.Z) < 1.2f || sloper > 0f)
                    {
                        if (sloper < 1f)
                        {
                                // Settling only counts from 0 to 1 in steps of 0.1, which takes
                                // about ten calls, and then ends the motion.
                                sloper += 0.1f;

                                if (sloper > 1f)
                                {


                                    sloper = 1f;
                                }
                        }



                    }

                    if (sloper == 1f)
                    {
                        velocity = Vector3.Zero;
                        if (move == 1)
                        {
                            move = 3;
                            sloper = 0f;


                        }
                    }



                    mypos.Y = scaler + groundHeight;





                    normal = Vector3.Up;
                }
                oldpos.X = mypos.X;
                oldpos.Y = mypos.Y;
                oldpos.Z = mypos.Z;

            }

            if (move == 3)
            {
                scale -= 0.008f;
                if (scale < 0.005f)
                {
                    scale = 0.005f;
                    move = -1;
                }
            }

            transform = Matrix.CreateScale(scale) * myRot * Matrix.CreateTranslation(mypos);
        }
        /// <summary>
        /// Floor update over a terrain height grid. It looks up the ground height and normal at the
        /// item's position every step, and respawns items that fall far below pitdepth.
        /// </summary>
        public void UpdateBones(ref float[,] heights, float pitdepth, Vector2 pitoffset)
        {

            if (move == 1 || move == 2)
            {
                mypos.X += velocity.X;
                mypos.Y += velocity.Y;
                mypos.Z += velocity.Z;
                velocity.Y += gravity;
                // Caps the fall speed at 20 per call.
                if (velocity.Y < -20) velocity.Y = -20;


                float dist = Vector2.Distance(new Vector2(mypos.X, mypos.Z), new Vector2(oldpos.X, oldpos.Z));

                delta.X = oldpos.X - mypos.X;
                delta.Y = 0;
                delta.Z = oldpos.Z - mypos.Z;
                if (delta.LengthSquared() > 0)
                {
                    if (sloper == 0 || ratio == 1f)
                        myRot *= Matrix.CreateFromAxisAngle(Vector3.Cross(Vector3.Normalize(delta), Vector3.Up), dist / (3 * scale));
                }
                GetHeight(ref heights, mypos, out groundHeight, out normal);

                // An item more than 3000 below pitdepth is moved to Y -8000, within 1400 of
                // pitoffset in X and Z.
                if (mypos.Y < pitdepth - 3000f)
                {
                    mypos = new Vector3(pitoffset.X + random.Next(-14000,14000) / 10f, -8000, pitoffset.Y + random.Next(-14000, 14000) / 10f);
                }


                if (mypos.Y < scaler + groundHeight || sloper > 0)
                {
                    Vector3 rotatedUp = Vector3.Transform(Vector3.Up, myRot);
                    float upDot = Vector3.Dot(rotatedUp, Vector3.Up);

                    scaler = (2 - Math.Abs(upDot) * (2 - ratio * 2)) * scale;

                    firstHit++;
                    // Looser constants than Update: bounces need vertical speed above 2, slow hits
                    // keep 60% of the horizontal speed, and settling starts below a speed sum of
                    // 0.8.
                    if (Math.Abs(velocity.Y) > 2f)
                    {

                        velocity = Vector3.Reflect(velocity, normal) * new Vector3(0.8f, bounce, 0.8f);

                    }
                    else
                    {
                        velocity *= new Vector3(0.6f, 0f, 0.6f);
                    }


                    if (Math.Abs(velocity.X) + Math.Abs(velocity.Z) < 0.8f || sloper > 0f)
                    {
                        if (sloper < 1f)
                        {

                            if (ratio != 1f)
                            {


                                if (sloper == 0f)
                                {


                                    myRot.Decompose(out scale0, out rotation0, out position0);
                                    
                                    rotation0.Normalize();


                                    // The rest pose keeps the current heading but sets its up axis
                                    // to the terrain normal. Right and Forward are rebuilt by
                                    // cross products, so the three axes stay at right angles
                                    // before Decompose.
                                    Matrix restRot = myRot;

                                    restRot.Up = normal;
                                    restRot.Right = Vector3.Cross(restRot.Forward, restRot.Up);
                                    restRot.Right = Vector3.Normalize(restRot.Right);
                                    restRot.Forward = Vector3.Cross(restRot.Up, restRot.Right);
                                    restRot.Forward = Vector3.Normalize(restRot.Forward);


                                    restRot.Decompose(out scale0, out rotation1, out position0);
                                    rotation1.Normalize();
                                }

                                sloper += 0.07f;

                                if (sloper > 1f)
                                {


                                    sloper = 1f;
                                }


                                myRot = Matrix.CreateFromQuaternion(Quaternion.Lerp(rotation0, rotation1, sloper));
                            }
                            else
                            {
                                sloper += 0.2f;
                                if (sloper > 1f)
                                {
                                    sloper = 1f;
                                }

                            }
                        }
                    }

                    if (sloper == 1f)
                    {
                        velocity = Vector3.Zero;
                        // Only move 1 changes stage here. A move 2 item keeps move 2 with zero
                        // velocity and stays snapped to the ground.
                        if (move == 1)
                        {
                            move = 0;
                            sloper = 0f;


                        }
                    
                    }



                    mypos.Y = scaler + groundHeight;
                }
                oldpos.X = mypos.X;
                oldpos.Y = mypos.Y;
                oldpos.Z = mypos.Z;

            }
            if (move == 5)
            {
                mypos = origPos;
                scale = 10f;

                myRot = Matrix.CreateFromYawPitchRoll(0, 0, 0.18f);

                move = 6;
            }
            if (move == 6)
            {
                mypos.Y += 2f;
                if (mypos.Y > origPos.Y + 150f)
                {
                    mypos.Y = (origPos.Y + 150f);
                }
                myRot *= Matrix.CreateRotationY((0.05f));
            }
            transform = Matrix.CreateScale(scale) * myRot * Matrix.CreateTranslation(mypos);
        }
        /// <summary>
        /// Flight update that points the item along its velocity, using the lighter grav2 and a
        /// terminal speed of 3.
        /// </summary>
        public void Update3(ref float[,] heights)
        {


            if (move == 1 || move == 2)
            {
             

                mypos.X += velocity.X;
                mypos.Y += velocity.Y;
                mypos.Z += velocity.Z;
                velocity.Y += grav2;
                if (velocity.Y < -3f) velocity.Y = -3f;
                 GetHeight(ref heights, mypos, out groundHeight, out normal);


                float zsp = 0f;
                 if (velocity.Z > 0f) zsp = 3.14f;

                 // Pitch is atan(vertical speed / horizontal speed). Yaw is atan(vx / vz), plus
                 // 3.14 when vz is positive, which covers the half-plane that atan alone does not
                 // reach.
                 float angle1 = velocity.Y / Vector2.Distance(new Vector2(velocity.X, velocity.Z), new Vector2(0,0));
                 float angle2 = velocity.X / velocity.Z;


                 rotz += 0.2f;
                  myRot = Matrix.CreateRotationZ(rotz) * Matrix.CreateRotationX(  (float)Math.Atan(angle1))  * Matrix.CreateRotationY((float)Math.Atan(angle2) + zsp);
                age++;
                // After 30 calls the item grows by 0.05 per call. After 150 calls it stops,
                // wherever it is.
                if (age > 30f) scale += 0.05f;
                if (age > 150f) move = 0;

                if (mypos.Y < scaler + groundHeight)
                {
                    firstHit++;
                    if (Math.Abs(velocity.Y) > 1f)
                    {
                        normal = new Vector3(random.Next(-100, 100) / 700f, 1f, random.Next(-100, 100) / 700f);
                        velocity = Vector3.Reflect(velocity, normal) * new Vector3(0.9f, bounce, 0.9f);

                    }
                    else
                    {
                        velocity *= new Vector3(0.8f, 0f, 0.8f);
                    }


                    // firstHit is incremented just above, so with the constructor's start value of
                    // 0 or 5 this test passes on the first contact and stops the item there.
                    if (Math.Abs(velocity.X) + Math.Abs(velocity.Z) < 1.2f || firstHit > 0)
                    {
                        velocity = Vector3.Zero;
                        move = 0;
                    }



                    mypos.Y = scaler + groundHeight;
                    normal = Vector3.Up;
                }
                oldpos.X = mypos.X;
                oldpos.Y = mypos.Y;
                oldpos.Z = mypos.Z;

            }



            transform = Matrix.CreateScale(scale) * myRot * Matrix.CreateTranslation(mypos);
        }

        /// <summary>
        /// Rising effect: the item drifts up with slowly decaying speed, spins by rotspeed, tilts
        /// and shrinks slightly. After ageLimit calls it shrinks geometrically in place until below
        /// 1.
        /// </summary>
        public void Update4()
        {

            // yscale is taken before this call changes scale. Example: scale 20 and minchoice 5
            // give (20, 5, 20).
            Vector3 yscale = new Vector3(scale, Math.Min(scale,minchoice), scale);

            if (move == 1)
            {
                mypos.Y += velocity.Y;
                velocity.Y *= 0.999f;

                rotz += rotspeed;
                rotx += 0.001f;
                myRot = Matrix.CreateRotationZ(rotx) * Matrix.CreateRotationY(rotz);

                age++;
                scale -= 0.001f;
                if (age > ageLimit) move = 2;

                oldpos.X = mypos.X;
                oldpos.Y = mypos.Y;
                oldpos.Z = mypos.Z;

            }
            
            if (move == 2)
            {
                rotz += rotspeed;
                myRot = Matrix.CreateRotationZ(rotx) * Matrix.CreateRotationY(rotz);
                // reducer is 0.72 to 0.949. Example: scale 10 with reducer 0.8 falls below 1 after
                // 11 calls.
                scale *= reducer;
                if (scale < 1f) move = 0;
            }


            

            transform = Matrix.CreateScale(yscale) * myRot * Matrix.CreateTranslation(mypos);
        }
        /// <summary>
        /// Like Update4, but with a fixed Y rotation, no tilt and constant rising speed, and the
        /// item keeps rising while it shrinks.
        /// </summary>
        public void Update5()
        {

            Vector3 yscale = new Vector3(scale, Math.Min(scale, minchoice), scale);

            if (move == 1)
            {
                mypos.Y += velocity.Y;

                myRot = Matrix.CreateRotationY(rotz);

                age++;
                scale -= 0.001f;
                if (age > ageLimit) move = 2;

                oldpos.X = mypos.X;
                oldpos.Y = mypos.Y;
                oldpos.Z = mypos.Z;

            }

            if (move == 2)
            {
                mypos.Y += velocity.Y;
                myRot = Matrix.CreateRotationY(rotz);
                scale *= reducer;
                if (scale < 1f) move = 0;
            }




            transform = Matrix.CreateScale(yscale) * myRot * Matrix.CreateTranslation(mypos);
        }
        /// <summary>
        /// Bilinearly interpolates a grid with cells 100 units wide. After clamping, the indices
        /// reach 169, so heights needs at least 170 entries in each dimension.
        /// </summary>
        void GetHeight(ref float[,] heights, Vector3 position, out float height, out Vector3 normal)
        {
            float thresh = 100;
            position.X = MathHelper.Clamp(position.X, 0f, 16800f);
            position.Z = MathHelper.Clamp(position.Z, 0f, 16800f);

            // Example: position (250, y, 130) gives cell (2, 1), with xp 0.5 and zp 0.3.
            int x = (int)(position.X / thresh);
            int z = (int)(position.Z / thresh);
            float xp = (position.X % thresh) / thresh;
            float zp = (position.Z % thresh) / thresh;

             int x1 = x + 1;
            int z1 = z + 1;

            float y1 = MathHelper.Lerp(heights[x, z], heights[x1, z], xp);
            float y2 = MathHelper.Lerp(heights[x, z1], heights[x1, z1], xp);
            height = MathHelper.Lerp(y1, y2, zp);
            // The normal comes from the height differences to the +X and +Z neighbours over the
            // cell width of 100, so flat ground gives (0, 1, 0).
            normal = Vector3.Normalize(  new Vector3((-heights[x1, z] + heights[x, z]),thresh, (-heights[x, z1] + heights[x, z])));
        }
    }
}
