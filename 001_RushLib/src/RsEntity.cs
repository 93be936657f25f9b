using Sce.PlayStation.Core;

namespace RushLib
{
	public class RsEntity : RsIObject
	{
		//Physics properties
		private RsVector2 acceleration = RsVector2.Zero;
		private RsVector2 velocity = RsVector2.Zero;
		private RsVector3 position = RsVector3.Zero;

		private RsTweenCallback positionTweenCallback;
		private RsVector2 positionTweenTarget;
		private float positionTweenSpeed = 1.0f;
		private bool positionTweenIsTweening = false;

		private RsVector2 scale = RsVector2.One;
		private RsTweenCallback scaleTweenCallback;
		private RsVector2 scaleTweenTarget;
		private float scaleTweenSpeed = 1.0f;
		private bool scaleTweenIsTweening = false;
		private bool scaleXReached = false;
		private bool scaleYReached = false;

		private int width;
		private int height;

		public float VelocityMax = 10.0f;

		//Collidable properties
		public bool Collidable { get; set; }
		public float CollisionOffsetX { get; set; }
		public float CollisionOffsetY { get; set; }
		public float CollisionWidth { get; set; }
		public float CollisionHeight { get; set; }

		//This is used for collision detection
		protected RsCollisionMeshAABB collisionMesh;

		float rotation = 0.0f;

		public RsCollisionMeshAABB GetCollisionMesh()
		{
			return collisionMesh;
		}

		public RsCollisionMeshAABB GetProjectedCollisionMesh()
		{
			RsCollisionMeshAABB retVal = new RsCollisionMeshAABB();
			// The projected mesh includes the current velocity, used to test where the entity will
			// be.
			retVal.UpdateDataFromEntity(this, velocity);
			return retVal;
		}

		//Acceleration need setters and getters, but should only be done this way. It will allow for easy
		//debugging and notifications of physics changes.
		public RsVector2 Acceleration {
			set {
				acceleration = value;
				OnAccelerationChange(acceleration.X, acceleration.Y);
			}

		}

		public float AccelerationX {
			get {
				return acceleration.X;
			}
			set {
				acceleration.X = value;
				OnAccelerationChange(acceleration.X, acceleration.Y);
			}
		}

		public float AccelerationY {

			get {
				return acceleration.Y;
			}
			set {
				acceleration.Y = value;
				OnAccelerationChange(acceleration.X, acceleration.Y);
			}
		}

		protected void OnAccelerationChange(float x, float y)
		{

		}

		public RsVector2 Velocity {
			set {
				velocity = value;
				OnVelocityChange(velocity.X, velocity.Y);
			}

		}

		public float VelocityX { 
			get {
				return velocity.X;
			}
			set {
				velocity.X = value;
				OnVelocityChange(velocity.X, velocity.Y);
			}
		}

		public float VelocityY { 
			get {
				return velocity.Y;
			}
			set {
				velocity.Y = value;
				OnVelocityChange(velocity.X, velocity.Y);
			}
		}

		protected void OnVelocityChange(float x, float y)
		{

		}

		//Positon
		//Positon need setters and getters, but should only be done this way. It will allow for easy
		//debugging and notifications of physics changes.
		public RsVector3 Position {

			set {
				position = value;
				OnPositionChange(position.X, position.Y);
				OnZDepthChange(position.Z);
			}

		}

		public RsVector2 PositionXY {
			get 
			{
				RsVector2 retVal;
				retVal.X = position.X;
				retVal.Y = position.Y;
				return retVal;
			}
			set 
			{
				// Unlike X and Y, this bypasses both the tween lock and the position change hook.
				position.X = value.X;
				position.Y = value.Y;
			}
		}

		public float X {
			get {
				return position.X;
			}
			set {
				// Ignored while a position tween runs, so writes during a tween are lost.
				if (!positionTweenIsTweening)
				{
					position.X = value;
					OnPositionChange(position.X, position.Y);
				}
			}
		}

		public float Y {
			get {
				return position.Y;
			}
			set {
				if (!positionTweenIsTweening)
				{
					position.Y = value;
					OnPositionChange(position.X, position.Y);
				}
			}
		}

		public float ZDepth {
			get {
				return position.Z;
			}
			set {
				position.Z = value;
				OnZDepthChange(position.Z);
			}
		}

		/// <summary>
		/// Speed is the distance moved per update; a new call replaces any running tween and its
		/// callback.
		/// </summary>
		public void SetPositionTarget(RsVector2 newPosition, float speed, RsTweenCallback callback = null)
		{
			positionTweenCallback = callback;
			positionTweenIsTweening = true;
			positionTweenSpeed = speed;
			positionTweenTarget = newPosition;
		}

		protected virtual void OnPositionChange(float x, float y)
		{

		}

		protected virtual void OnZDepthChange(float z)
		{

		}

		//Scale
		public float ScaleX {
			get {
				return scale.X;
			}
			set {
				// Ignored while a scale tween runs.
				if (!scaleTweenIsTweening)
				{
					scale.X = value;
					OnScaleChange(scale.X, scale.Y);
				}
			}
		}

		public float ScaleY {
			get {
				return scale.Y;
			}
			set {
				if (!scaleTweenIsTweening)
				{
					scale.Y = value;
					OnScaleChange(scale.X, scale.Y);
				}
			}
		}

		protected virtual void OnScaleChange(float x, float y)
		{

		}

		/// <summary>
		/// Scale only grows toward the target; a target below the current scale is reached on the
		/// first update.
		/// </summary>
		public void SetScaleTarget(RsVector2 newScale, float speed, RsTweenCallback callback = null)
		{
			scaleTweenCallback = callback;
			scaleTweenIsTweening = true;
			scaleTweenSpeed = speed;
			scaleTweenTarget = newScale;
			scaleXReached = false;
			scaleYReached = false;
		}

		//Rotation
		public float Rotation {
			get {
				return rotation;
			}
			set {
				rotation = value;
				OnRotationChange(rotation);
			}
		}
		protected virtual void OnRotationChange(float rot)
		{

		}

		//Width, Height. Should be overridden to retreive the images size, or the size specified in the constructor

		public int Width {
			get {
				return width;
			}
			set {
				width = value;
				OnSizeChange();
			}
		}

		public int Height {
			get {
				return height;
			}
			set {
				height = value;
				OnSizeChange();
			}
		}

		//Called if the size changes
		protected virtual void OnSizeChange()
		{

		}

		public RsEntity(int width = 0, int height = 0)
		{
			Alive = true;
			Visible = true;

			//Default scales
			scale.X = 1.0f;
			scale.Y = 1.0f;

			this.width = width;
			this.height = height;

			//Set collidable if it has a size since 0,0 can't collide
			if ((width == 0) && (height == 0))
			{
				Collidable = false;
			}
			else
			{
				Collidable = true;
			}

			collisionMesh = new RsCollisionMeshAABB();
		}

		//This gets overridden by the GameObjects in the project.
		//This works for a "generic" type which does nothing
		protected override void Update(int milliseconds)
		{
			if (positionTweenIsTweening)
			{
				RsVector2 dir = RsMath.GetDirectionVector(position.X, position.Y, positionTweenTarget.X, positionTweenTarget.Y);

				// Moves a fixed step along the direction each update, independent of milliseconds.
				position.X += dir.X * positionTweenSpeed;
				position.Y += dir.Y * positionTweenSpeed;

				OnPositionChange(position.X, position.Y);

				// Stops once within one step of the target; the position is not snapped to it.
				if (RsMath.GetDistance(position.X, position.Y, positionTweenTarget.X, positionTweenTarget.Y) <= positionTweenSpeed)
				{
					positionTweenIsTweening = false;

					if (positionTweenCallback != null)
					{
						positionTweenCallback();
						// Cleared after the call so it fires once; a callback that starts a new
						// tween loses its own callback here.
						positionTweenCallback = null;
					}
				}
			}

			if (scaleTweenIsTweening) 
			{
				// Each axis grows by the same amount each update until it reaches its target.
				if (!scaleXReached) scale.X += scaleTweenSpeed;
				if (!scaleYReached) scale.Y += scaleTweenSpeed;

				OnScaleChange(scale.X, scale.Y);

				if (scale.X >= scaleTweenTarget.X && !scaleXReached)
				{
					// Clamped to the target once passed; the reached flag keeps it from changing
					// again.
					scale.X = scaleTweenTarget.X;
					scaleXReached = true;
				}

				if (scale.Y >= scaleTweenTarget.Y && !scaleYReached)
				{
					scale.Y = scaleTweenTarget.Y;
					scaleYReached = true;
				}

				if (scaleXReached && scaleYReached)
				{
					scaleTweenIsTweening = false;

					if (scaleTweenCallback != null)
					{
						scaleTweenCallback();
						scaleTweenCallback = null;
					}
				}
			}

			// Refreshed after tweening so collisions see this update's position.
			collisionMesh.UpdateDataFromEntity(this);
		}

		//This is needed to do different stuff after each update, so that movement is resolved after all the
		//other game objects have been resolved. This allows for easier collision detection using projected meshes
		//Which take the velocity and project the mesh +- the velocity. Assuming a constant velocity this should be
		//accurate. This also allows for physics updates to change a certain objects velocity to get custom reaction
		//causing complex interactions.
		protected sealed override void UpdatePostStep()
		{
			// Acceleration and the speed clamp are paused during a position tween so velocity does
			// not build up.
			if (!positionTweenIsTweening) 
			{
				velocity.X += acceleration.X;
				velocity.Y += acceleration.Y;
			}

			if (!positionTweenIsTweening) 
			{
				// Each axis is clamped on its own to plus or minus VelocityMax.
				if (velocity.X > VelocityMax)
				{
					velocity.X = VelocityMax;
				}
				if (velocity.X < -VelocityMax)
				{
					velocity.X = -VelocityMax;
				}

				if (velocity.Y > VelocityMax)
				{
					velocity.Y = VelocityMax;
				}
				if (velocity.Y < -VelocityMax)
				{
					velocity.Y = -VelocityMax;
				}
			}
		}

		protected override void PostUpdate()
		{
			// Goes through the X and Y setters, so velocity does not move the entity during a
			// position tween.
			X += velocity.X;
			Y += velocity.Y;
			collisionMesh.UpdateDataFromEntity(this);
		}

		protected override void Render()
		{

		}

		/// <summary>
		/// The base Init is not called, so Alive, Visible and the initialised flag come only from
		/// the constructor and runner.
		/// </summary>
		protected override void Init()
		{
			CollisionOffsetX = 0.0f;
			CollisionOffsetY = 0.0f;

			// Resets the collision box to the full entity size, overwriting values set in a
			// subclass constructor.
			CollisionWidth = Width;
			CollisionHeight = Height;

			collisionMesh.UpdateDataFromEntity(this);
		}

		/// <summary>
		/// Collide the specified sprite and values
		/// This method determined from which side of the entity the collision detection used
		/// occurs on. The code checks whether both sprites are collidable to see if it should go ahead
		/// with the collsion.
		/// </summary>
		/// <param name="sprite">Sprite.</param>
		/// <param name="side">Side of the AABB the collision is resolved on.</param>
		/// <param name="callback">Callback invoked when the collision is resolved.</param>
		public virtual void Collide(RsEntity sprite, RsAABBSide side=RsAABBSide.NULL, RsCollisionCallback callback = null)
		{
			if (Collidable && sprite.Collidable) 
			{
				// Only queued here; the engine resolves the tuples between the update and post
				// update passes.
				RsEngine.Get().CollisionResolver.AddCollisionTuple(new RsCollisionTuple(this, sprite, side, callback));
			}
		}

		/// <summary>
		/// Overlaps the specifed physcis meshes.
		/// This is a simple overlap test, not AABB directed
		/// This returns true if the volumes of an AABB mesh overlap
		/// </summary>
		/// <param name="sprite">Sprite.</param>
		public bool Overlaps(RsEntity sprite)
		{
			return collisionMesh.Overlaps(collisionMesh, sprite.collisionMesh);
		}

		public bool Overlaps(RsCollisionMeshAABB mesh)
		{
			return collisionMesh.Overlaps(collisionMesh, mesh);
		}
	}
}
