/*
 * Tests the car on scene1 through Play's Start and Frames. Nothing computes WheelCollider.rpm, so
 * SpinWheels sets it directly. Drag touches screen pixels, one frame each. At a scale of 2, the
 * steering wheel's centre is at (160, 480).
 */
using System;
using UnityEngine;
using Xunit;

public class CarTests : Play {
	static void SpinWheels(float rpm) {
		foreach(WheelCollider col in wheels)
			col.rpm = rpm;
	}
	
	// A drag on the steering wheel, from pixel to pixel on the screen, a frame each.
	static void Drag(params int[] pixels) {
		// The touch is not lifted at the end, so a later Drag goes on turning from the last angle.
		for(int i = 0; i < pixels.Length; i += 2){
			Engine.Touch(pixels[i], pixels[i + 1]);
			Frames(1);
		}
		Frames(1);
	}
	
	[Fact]
	public void SteeringWheelTurnsTheFrontWheels() {
		Start("scene1");
		Frames(1);
		// (260, 480) is 50 units right of centre, inside the radius of 60, at 0°. (160, 380) is
		// straight above, at 90°, giving half of maxAngle, 180.
		Drag(260, 480, 160, 380);
		Assert.Equal(0.5f, car.direksiyon.GetAngle(), 3);
		Assert.Equal(new float[] { -15, -15, 0, 0 }, Array.ConvertAll(wheels, col => col.steerAngle));
		// The drag continues from 90° to 180°, then to -90° (another +90), then to 0°. That adds
		// up past 180, so the angle is clamped at full lock.
		Drag(60, 480, 160, 580, 260, 480);
		Assert.Equal(1, car.direksiyon.GetAngle(), 3);
		Engine.Lift();
		Frames(2);
		Assert.Equal(0, car.direksiyon.GetAngle());
		Assert.Equal(0, wheels[0].steerAngle);
		
		Drag(260, 480, 160, 580);
		Assert.Equal(-0.5f, car.direksiyon.GetAngle(), 3);
		Assert.Equal(15, wheels[1].steerAngle, 3);
		Engine.Lift();
		Frames(1);
		// The press starts 220 units right of and 90 above the centre, outside the wheel, so the
		// drag turns nothing.
		Drag(600, 300, 500, 200, 600, 100);
		Assert.Equal(0, car.direksiyon.GetAngle());
	}
	
	[Fact]
	public void SpeedDrivesOnlyTheDrivenWheels() {
		foreach(JWheelDrive drive in Enum.GetValues<JWheelDrive>()){
			Start("scene1");
			car.wheelDrive = drive;
			car.speed = 1;
			Frames(1);
			float[] first = Array.ConvertAll(wheels, col => col.motorTorque);
			Frames(1);
			for(int i = 0; i < 4; i++){
				// For any value other than All and Front, only the back wheels (index 2 and up)
				// count as driven.
				bool driven = drive == JWheelDrive.All || (drive == JWheelDrive.Front) == (i < 2);
				// Driven wheels must have positive torque after one frame and more after the
				// second.
				Assert.Equal(driven, first[i] > 0 && wheels[i].motorTorque > first[i]);
				Assert.Equal(driven, wheels[i].motorTorque != 0);
			}
		}
	}
	
	[Fact]
	public void BrakeAndGeriAndInactiveInput() {
		Start("scene1");
		car.brakeButton = true;
		car.geri = true;
		car.speed = 1;
		Frames(1);
		Assert.All(wheels, col => Assert.Equal(2000, col.brakeTorque));
		Assert.True(wheels[0].motorTorque < 0);
		
		Start("scene1");
		GameObject panel = new GameObject("panel");
		panel.active = false;
		car.checkForActive = panel;
		car.speed = -1;
		// With checkForActive inactive, the test expects reverse, steering and braking input to
		// have no effect: gear 1, brakes at 2000, no steer angle.
		Drag(260, 480, 160, 380);
		Assert.Equal(1, car.CurrentGear);
		Assert.All(wheels, col => Assert.Equal(2000, col.brakeTorque));
		Assert.Equal(0, wheels[0].steerAngle);
	}
	
	[Fact]
	public void StartNeedsEveryWheelAndGivesATractorItsRadii() {
		Start("scene1");
		car.wheelBL = null;
		// Engine.Send invokes with DoNotWrapExceptions, so the exception thrown in Start reaches
		// the test unwrapped.
		Assert.Equal("wheel not connected to script!", Assert.Throws<Exception>(() => Frames(1)).Message);
		
		Start("scene1");
		car.isTractor = true;
		car.BackWheelRadius = 2;
		Frames(1);
		Assert.Equal(new float[] { 1.5f, 1.5f, 2, 2 }, Array.ConvertAll(wheels, col => col.radius));
	}
	
	[Fact]
	public void AutomaticReverseAndBack() {
		Start("scene1");
		car.speed = -1;
		Frames(1);
		Assert.Equal(0, car.CurrentGear);
		Assert.True(wheels[0].motorTorque < 0);
		car.speed = 1;
		Frames(10);
		Assert.Equal(1, car.CurrentGear);
	}
	
	[Fact]
	public void AutomaticShiftsUpOnFastWheelsAtMostOnceASecondAndDownToFirst() {
		Start("scene1");
		car.speed = 1;
		Frames(1);
		SpinWheels(600);
		// Waits, within 100 frames, for the first upshift at 600 rpm.
		for(int i = 0; car.CurrentGear == 1; i++){
			Assert.True(i < 100);
			Frames(1);
		}
		// 48 frames of 0.02 s are 0.96 s, so gear 2 must still hold. Three more frames reach 1.02
		// s, when gear 3 is allowed.
		Frames(48);
		Assert.Equal(2, car.CurrentGear);
		Frames(3);
		Assert.Equal(3, car.CurrentGear);
		
		SpinWheels(0);
		Frames(100);
		Assert.Equal(1, car.CurrentGear);
	}
	
	[Fact]
	public void ManualShiftsAreRateLimited() {
		Start("scene1");
		car.automatic = false;
		car.speed = -1;
		Frames(1);
		Assert.Equal(1, car.CurrentGear);
		// Two shifts with no frame between them count once.
		car.ShiftUp();
		car.ShiftUp();
		Assert.Equal(2, car.CurrentGear);
		car.ShiftDown();
		Assert.Equal(2, car.CurrentGear);
		// 51 frames are 1.02 s, which lets the next shift through.
		Frames(51);
		car.ShiftDown();
		Assert.Equal(1, car.CurrentGear);
	}
	
	[Fact]
	public void EngineSoundFollowsTheRpm() {
		Start("scene1");
		Frames(1);
		SpinWheels(600);
		Frames(10);
		Assert.True(car.MotorRunning);
		// Example: at 1300 rpm the pitch is 1 + 800 / 2000 × 2.5 = 2.
		Assert.Equal(1 + (car.MotorRPM - 500) / 2000 * 2.5f, car.audio.pitch, 3);
		SpinWheels(0);
		while(car.MotorRPM > 100)
			Frames(1);
		// Once rpm falls to 100, the engine is still running after 2.8 s and stopped by 3.2 s.
		Frames(140);
		Assert.True(car.MotorRunning);
		Frames(20);
		Assert.False(car.MotorRunning);
	}
	
	[Fact]
	public void WheelMeshesTurnAndFollowTheGround() {
		Start("scene1");
		Frames(1);
		Assert.Equal(car.wheelRadius, car.wheelFR.position.y, 3);
		SpinWheels(60);
		Frames(1);
		// 60 rpm is one turn a second, so one 0.02 s frame turns the wheel 360 × 0.02 = 7.2°.
		Assert.Equal(7.2f, car.wheelFR.localRotation.eulerAngles.x, 3);
		// At y = 10 the stub's flat ground is out of reach, so the wheels hang at full suspension.
		car.transform.position = new Vector3(0, 10, 0);
		Frames(1);
		Assert.Equal(-0.2f - car.suspensionDistance, car.wheelBL.localPosition.y, 3);
	}
	
	[Fact]
	public void TotalDistanceAddsUpTheWheelsTurns() {
		Start("scene1");
		Frames(50);
		Assert.Equal(0, car.TotalDistance);
		SpinWheels(60);
		Frames(50);
		// 50 frames at 60 rpm are one second, so one turn covers 2πr.
		Assert.Equal(2 * Math.PI * car.wheelRadius, car.TotalDistance, 2);
		SpinWheels(-60);
		Frames(50);
		// Turning backwards adds to the distance as well.
		Assert.Equal(4 * Math.PI * car.wheelRadius, car.TotalDistance, 2);
		
		// Both axles of a tractor roll 2π m a second on radii of 1 and 2.
		Start("scene1");
		car.isTractor = true;
		car.wheelDrive = JWheelDrive.All;
		car.FrontWheelRadius = 1;
		car.BackWheelRadius = 2;
		Frames(1);
		wheels[0].rpm = wheels[1].rpm = 60;
		wheels[2].rpm = wheels[3].rpm = 30;
		Frames(50);
		// The expected total is one axle's 2π, not the sum of both axles.
		Assert.Equal(2 * Math.PI, car.TotalDistance, 2);
	}
}
